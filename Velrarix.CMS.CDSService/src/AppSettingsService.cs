using System;
using Microsoft.Extensions.Configuration;
using Velrarix.CMS.CDSService.Logging;

namespace Velrarix.CMS.CDSService
{
    /// <summary>
    /// Provides access to application-specific configuration settings
    /// from the appsettings.json configuration file.
    /// </summary>
    public class AppSettingsService
    {
        private readonly IConfiguration _configuration;
        private const int DefaultAdditionalTimeRequired = 150;

        public AppSettingsService(IConfiguration configuration)
        {
            this._configuration = configuration;
        }

        /// <summary>
        /// Gets the value for the "AdditionalTimeRequired" setting from the appsettings.json
        /// configuration file.  The default value is used if, for any reason,
        /// the setting could not be obtained from the config file.
        /// </summary>
        /// <returns>Integer additional time required.</returns>
        public int GetAdditionalTimeRequiredFromConfig()
        {
            return this.GetIntegerAppSettingFromConfig("AdditionalTimeRequired", DefaultAdditionalTimeRequired, 1, 300);
        }

        private int GetIntegerAppSettingFromConfig(string appSetting, int defaultValue, int minValue, int maxValue)
        {
            try
            {
                var configSection = this._configuration.GetSection("AppSettings");
                // A missing key yields 0 rather than throwing, so with a minValue of 1 it is
                // reported as out of range; a non-numeric value throws and lands in the catch.
                var value = configSection.GetValue<int>(appSetting);
                // Both bounds are inclusive, so 1 and 300 are accepted for AdditionalTimeRequired.
                if (value >= minValue && value <= maxValue)
                {
                    return value;
                }

                CDSServiceLogger.Warn($"The '{appSetting}' read from the 'AppSettings' section of the 'appsettings.json' configuration file was outside of the valid range ({minValue}-{maxValue}) allowed for this setting.");
            }
            catch (Exception)
            {
                CDSServiceLogger.Warn($"The '{appSetting}' could not be read from the 'AppSettings' section of the 'appsettings.json' configuration file.");
            }

            // Every fallback logs two warnings: first the cause, then the default applied.
            CDSServiceLogger.Warn($"The '{appSetting}' configuration setting is being defaulted to '{defaultValue}'.");
            return defaultValue;
        }
    }
}
