/*
 * A public class that declares no members and holds no state.
 */
namespace Velrarix.CDS.Monitor
{
    public class MessageFilter
    {
    }
}
