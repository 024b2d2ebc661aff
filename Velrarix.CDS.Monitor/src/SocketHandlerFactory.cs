/*
 * Builds one SocketHandler for each IP family the model supports, IPv4 first. Each handler gets
 * its own SocketManager on that family's endpoint and address, the shared view model, and a
 * ProtocolSupport built from that family's support flag. The list is a field, so every Create call
 * appends to and returns the same list, and a second call adds duplicates.
 */
using System.Collections.Generic;

namespace Velrarix.CDS.Monitor
{
    internal class SocketHandlerFactory(IFormMainModel model, FormMainViewModel formMainViewModel)
    {
        private readonly IFormMainModel model = model;
        private readonly FormMainViewModel formMainViewModel = formMainViewModel;

        private readonly List<SocketHandler> socketHandlers = [];

        public List<SocketHandler> Create ()
        {
            if (model.SupportsIpv4()) 
            {
                var socketHandler = new SocketHandler(new SocketManager(model.Ipv4EndPoint, model.Ipv4Address, formMainViewModel),
                    new ProtocolSupport(new ProtocolSupportCommand(model.SupportsIpv4()).Execute));
                this.socketHandlers.Add(socketHandler);
            }

            if (model.SupportsIpv6())
            {
                var socketHandler = new SocketHandler(new SocketManager(model.Ipv6EndPoint, model.Ipv6Address, formMainViewModel),
                    new ProtocolSupport(new ProtocolSupportCommand(model.SupportsIpv6()).Execute));
                this.socketHandlers.Add(socketHandler);
            }

            return this.socketHandlers;
        }


    }
}
