/*
 * Routes each monitor message by its sub-type to one of the callbacks held in
 * MessageProcessorParameters, always calling it through the DelegateInvoker and never directly;
 * sub-types without a case run no callback.
 */
using Velrarix.CDS.MonitorMessages;

namespace Velrarix.CDS.Monitor
{
    internal sealed class MessageProcessor<T> where T : MonitorMessage
    {
        private readonly MessageProcessorParameters<T> messageProcessorParameters;
        private readonly DelegateInvoker<T> delegateInvoker;

        public MessageProcessor(MessageProcessorParameters<T> messageProcessorParameters, DelegateInvoker<T> delegateInvoker)
        {
            this.messageProcessorParameters = messageProcessorParameters;
            this.delegateInvoker = delegateInvoker;
        }

        /// <summary>
        /// The delegate property is read at each call, so a callback set on the parameters after
        /// construction still takes effect.
        /// </summary>
        public void Process(T message)
        {
            switch (message.MessageSubType)
            {
                case MonitorMessageSubType.Update:
                    delegateInvoker.Invoke(messageProcessorParameters.Update, message);
                    break;
                // Add and Insert fall through to the same Add callback.
                case MonitorMessageSubType.Add:
                case MonitorMessageSubType.Insert:
                    delegateInvoker.Invoke(messageProcessorParameters.Add, message);
                    break;
                case MonitorMessageSubType.Remove:
                    delegateInvoker.Invoke(messageProcessorParameters.Remove, message);
                    break;
                default:
                    break;
            }
        }
    }
}
