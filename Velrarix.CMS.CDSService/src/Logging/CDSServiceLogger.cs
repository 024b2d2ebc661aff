/*
 * Writes a warning to standard error, prefixed with "WARN: ".
 */
using System;

namespace Velrarix.CMS.CDSService.Logging
{
    public static class CDSServiceLogger
    {
        public static void Warn(string message)
        {
            Console.Error.WriteLine("WARN: " + message);
        }
    }
}
