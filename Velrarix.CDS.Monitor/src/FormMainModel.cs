/*
 * Loads the monitor preferences and turns the configured IPv4 and IPv6 server strings into
 * addresses and endpoints that share one configured port. Each address family is built only when
 * its preference string is non-empty. A lock-guarded flag records whether a connection attempt is
 * in progress, and callers set and clear it around their attempts.
 */
using System.Net;

namespace Velrarix.CDS.Monitor;

public class FormMainModel : IFormMainModel
{
    private IPAddress ipv4;
    private IPAddress ipv6;
    private readonly MonitorPrefs monitorPreferences;
    private IPEndPoint ipv4EndPoint;
    private IPEndPoint ipv6EndPoint;
    public MonitorPrefs MonitorPreferences => monitorPreferences;

    private sealed class ProtectedData
    {
        internal bool IsConnecting { get; set; }

        public ProtectedData()
        {
            IsConnecting = false;
        }
    }

    private readonly ProtectedData concurrentData;

    public FormMainModel()
    {
        // Load configuration from the monitor preferences
        monitorPreferences = new MonitorPrefs();
        // If an address string can't be parsed, IPAddress.Parse throws a FormatException, so
        // construction fails.
        LoadMonitorPreferences();
        concurrentData = new ProtectedData();
    }

    public void LoadMonitorPreferences()
    {
        monitorPreferences.ReadSettings();

        InitialiseIpv4();
        InitialiseIpv6();
    }

    public IPAddress Ipv4Address => ipv4;

    public IPAddress Ipv6Address => ipv6;

    public bool SupportsIpv4()
    {
        return !string.IsNullOrEmpty(monitorPreferences.iCDS_Server_IP);
    }

    public bool SupportsIpv6()
    {
        return !string.IsNullOrEmpty(monitorPreferences.iCDS_Server_Ipv6);
    }

    public IPEndPoint Ipv4EndPoint => ipv4EndPoint;

    public IPEndPoint Ipv6EndPoint => ipv6EndPoint;

    public bool IsConnecting()
    {
        // Locking on the private ProtectedData instance serialises reads and writes of the flag
        // from different threads.
        lock (concurrentData)
        {
            return concurrentData.IsConnecting;
        }
    }

    public void AttemptingToConnect()
    {
        lock (concurrentData)
        {
            concurrentData.IsConnecting = true;
        }
    }

    public void NotAttemptingToConnect()
    {
        lock (concurrentData)
        {
            concurrentData.IsConnecting = false;
        }
    }

    private void InitialiseIpv4()
    {
        // If the preference is null or empty, the address and endpoint are left as they were,
        // which is null if they were never assigned.
        if (SupportsIpv4())
        {
            ipv4 = IPAddress.Parse(monitorPreferences.iCDS_Server_IP);
            ipv4EndPoint = new IPEndPoint(ipv4, monitorPreferences.iCDS_Server_Port);
        }
    }

    private void InitialiseIpv6()
    {
        if (SupportsIpv6())
        {
            ipv6 = IPAddress.Parse(monitorPreferences.iCDS_Server_Ipv6);
            // Uses the same port preference as the IPv4 endpoint.
            ipv6EndPoint = new IPEndPoint(ipv6, monitorPreferences.iCDS_Server_Port);
        }
    }
}
