// Stand-in for the iCDS server, which can't be had here. It listens on this machine's loopback
// addresses, IPv4 and IPv6, and sends each command typed on standard input to every connected
// monitor as one frame of the monitor wire format:
//   <type> [<subtype>] [name=value ...]   e.g. device add IPAddress=10.0.0.5 Port=5060
//   text <any text>                       close (closes the open connections)
using System.Buffers.Binary;
using System.Net;
using System.Net.Sockets;
using System.Text;

string[] types = ["heartbeat", "event", "text", "settings", "device", "thirdparty", "threads"];
string[] subtypes = ["none", "add", "insert", "update", "remove"];
int port = args.Length > 0 ? int.Parse(args[0]) : 5150;
var clients = new List<Socket>();

foreach (IPAddress address in new[] { IPAddress.Loopback, IPAddress.IPv6Loopback })
{
    var listener = new TcpListener(address, port);
    listener.Start();
    _ = Task.Run(async () =>
    {
        while (true)
        {
            Socket client = await listener.AcceptSocketAsync();
            lock (clients) clients.Add(client);
            EndPoint? remote = client.RemoteEndPoint;
            Console.Error.WriteLine($"connected: {remote}");
            _ = Task.Run(async () =>
            {
                // The monitor sends nothing; the read ends when it closes the connection.
                try
                {
                    while (await client.ReceiveAsync(new byte[1]) > 0)
                    {
                    }
                }
                catch (Exception)
                {
                }
                lock (clients) clients.Remove(client);
                Console.Error.WriteLine($"closed: {remote}");
            });
        }
    });
}
Console.Error.WriteLine($"listening on 127.0.0.1 and ::1, port {port}");

string? line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    if (words[0] == "close")
    {
        lock (clients)
        {
            clients.ForEach(client => client.Close());
        }
        continue;
    }
    int type = Array.IndexOf(types, words[0]);
    int subtype = words.Length > 1 ? Array.IndexOf(subtypes, words[1]) : -1;
    string[] rest = words.Skip(subtype < 0 ? 1 : 2).ToArray();
    if (type < 0 || (type != 2 && rest.Any(pair => pair.IndexOf('=') <= 0)))
    {
        Console.Error.WriteLine($"can't read: {line}");
        continue;
    }
    // A text message's payload is its text; any other payload is one name=value pair a line.
    byte[] payload = Encoding.UTF8.GetBytes(string.Join(type == 2 ? " " : "\n", rest));
    byte[] frame = new byte[10 + payload.Length];
    Encoding.ASCII.GetBytes("iCDS").CopyTo(frame, 0);
    frame[4] = (byte)type;
    frame[5] = (byte)Math.Max(subtype, 0);
    BinaryPrimitives.WriteInt32BigEndian(frame.AsSpan(6), payload.Length);
    payload.CopyTo(frame, 10);
    lock (clients)
    {
        foreach (Socket client in clients)
        {
            try
            {
                client.Send(frame);
            }
            catch (SocketException ex)
            {
                Console.Error.WriteLine($"not sent to {client.RemoteEndPoint}: {ex.Message}");
            }
        }
    }
}
