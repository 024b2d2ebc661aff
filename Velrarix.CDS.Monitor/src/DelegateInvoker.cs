namespace Velrarix.CDS.Monitor
{
    /// <summary>
    /// Runs a delegate on the thread that owns the control: posted with BeginInvoke when called from
    /// another thread, run at once otherwise.
    /// </summary>
    internal sealed class DelegateInvoker<T>(Control control)
    {
        private readonly Control control = control;

        public void Invoke(GenericDelegate<T> method, T value)
        {
            if (control.InvokeRequired)
            {
                control.BeginInvoke(method, value);
            }
            else
            {
                method(value);
            }
        }
    }

    internal sealed class DelegateInvoker(Control control)
    {
        private readonly Control control = control;

        public void Invoke(GenericDelegate method)
        {
            if (control.InvokeRequired)
            {
                control.BeginInvoke(method);
            }
            else
            {
                method();
            }
        }
    }
}
