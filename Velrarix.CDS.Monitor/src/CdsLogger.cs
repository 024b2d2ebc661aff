/*
 * Writes the exception's full text to standard error and does nothing else.
 */
namespace Velrarix.CDS.Monitor
{
    internal static class CdsLogger
    {
        public static void Log(Exception ex)
        {
            Console.Error.WriteLine(ex);
        }
    }
}
