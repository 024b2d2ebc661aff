using System;
using Microsoft.Extensions.Configuration;

namespace Velrarix.CMS.CDSService
{
    /// <summary>
    /// Example: reads appsettings.json beside the program as the service does and prints the
    /// additional time it gets.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            IConfiguration configuration = new ConfigurationBuilder()
                .SetBasePath(AppContext.BaseDirectory)
                .AddJsonFile("appsettings.json")
                .Build();
            Console.WriteLine(new AppSettingsService(configuration).GetAdditionalTimeRequiredFromConfig());
        }
    }
}
