/*
 * Contract for the main form's model: monitor preferences, a connecting flag set and cleared by
 * two calls, and IPv4 and IPv6 endpoints, addresses and support checks.
 */
using System.Net;

namespace Velrarix.CDS.Monitor
{
    public interface IFormMainModel
     {
        MonitorPrefs MonitorPreferences { get; }
        bool IsConnecting();
        void AttemptingToConnect();
        void NotAttemptingToConnect();
        IPEndPoint Ipv4EndPoint { get; }
        IPEndPoint Ipv6EndPoint { get; }
        IPAddress Ipv4Address { get; }
        IPAddress Ipv6Address { get; }
        bool SupportsIpv4 ();
        bool SupportsIpv6 ();
        void LoadMonitorPreferences ();
     }
}
