/*
 * Typed access to three user-scoped settings, the server's IPv4 address, its IPv6 address and its
 * port, all through one shared instance.
 */
using System.Configuration;

namespace Velrarix.CDS.Monitor.Properties
{
    /// <summary>
    /// The user's server address settings, saved in the user configuration between runs.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so its settings can be read and written from several
        /// threads.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ServerIPAddress
        {
            get { return (string)this["ServerIPAddress"]; }
            set { this["ServerIPAddress"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ServerIpv6Address
        {
            get { return (string)this["ServerIpv6Address"]; }
            set { this["ServerIpv6Address"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("5150")]
        public int ServerPort
        {
            // The cast to int holds because the setting is declared int; when nothing is stored,
            // it reads the default of 5150.
            get { return (int)this["ServerPort"]; }
            set { this["ServerPort"] = value; }
        }
    }
}
