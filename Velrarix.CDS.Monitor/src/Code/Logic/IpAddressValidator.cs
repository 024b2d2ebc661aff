/*
 * Wraps IPAddress.TryParse in a ValidationResult that holds the parsed IPv4 or IPv6 address when
 * valid, and null when invalid.
 */
using System.Net;
using Velrarix.CDS.Monitor.Data;

namespace Velrarix.CDS.Monitor.Code.Logic
{
    public class IpAddressValidator(string text)
    {
        private readonly string text = text;

        public ValidationResult<IPAddress> Validate()
        {
            return IPAddress.TryParse(text, out IPAddress address)
                ? new ValidationResult<IPAddress>(true, address)
                : new ValidationResult<IPAddress>(false, null);
        }
    }
}
