namespace Velrarix.CDS.Monitor
{
    /// <summary>
    /// Application start-up settings; on net48 nothing generates this class, so it is written here.
    /// </summary>
    internal static class ApplicationConfiguration
    {
        public static void Initialize()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
        }
    }
}
