// Stand-in for one printer on the LAN (a device, not rebuilt here). It plays the printer's side of
// the exchange that Main.cs reads and writes: it broadcasts a Discover until an Offer for its MAC
// comes, answers that Offer with one Request (address, model, mask, gateway, server = the Offer's
// option 54), and answers an Ack for its MAC by taking the new address, mask and gateway from it
// and sending one Request with the result. It prints every packet it sends and receives.
//
// usage: PrinterStandIn.exe MAC MODEL ADDRESS MASK GATEWAY [--server ADDRESS] [--refuse TEXT]
//   --server  names this address as the server in its Requests instead of the Offer's (not ready)
//   --refuse  refuses every Ack with this error text
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace PrinterStandIn
{
    internal static class Program
    {
        private const int HeaderLength = 236;
        private static readonly byte[] MagicCookie = { 99, 130, 83, 99 };

        private static byte[] mac;
        private static string model;
        private static IPAddress address, mask, gateway, fixedServer;
        private static string refusal;
        private static readonly byte[] xid = BitConverter.GetBytes(Environment.TickCount);

        private static int Main(string[] args)
        {
            if (args.Length < 5)
            {
                Console.Error.WriteLine("usage: PrinterStandIn.exe MAC MODEL ADDRESS MASK GATEWAY [--server ADDRESS] [--refuse TEXT]");
                return 2;
            }
            mac = args[0].Split(':', '-').Select(b => Convert.ToByte(b, 16)).ToArray();
            model = args[1];
            address = IPAddress.Parse(args[2]);
            mask = IPAddress.Parse(args[3]);
            gateway = IPAddress.Parse(args[4]);
            for (int i = 5; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--server") fixedServer = IPAddress.Parse(args[i + 1]);
                else if (args[i] == "--refuse") refusal = args[i + 1];
            }

            UdpClient udp = new UdpClient();
            udp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            udp.Client.Bind(new IPEndPoint(IPAddress.Any, 68));
            udp.EnableBroadcast = true;
            udp.Client.ReceiveTimeout = 2000;

            bool offered = false;
            while (true)
            {
                if (!offered)
                {
                    Send(udp, "Discover", Packet(IPAddress.Any, Options(1, null, null)));
                }
                byte[] data;
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                try
                {
                    data = udp.Receive(ref from);
                }
                catch (SocketException)
                {
                    continue;
                }
                if (data.Length <= HeaderLength + 4 || data[0] != 2 || !data.Skip(28).Take(6).SequenceEqual(mac))
                {
                    continue;
                }
                Dictionary<byte, byte[]> options = ParseOptions(data);
                byte[] type;
                if (!options.TryGetValue(53, out type)) continue;
                IPAddress server = new IPAddress(options[54]);
                if (type[0] == 2 && !offered)
                {
                    offered = true;
                    Console.WriteLine("received Offer from {0}: server {1}", from, server);
                    Send(udp, "Request", Packet(address, Options(3, fixedServer ?? server, null)));
                }
                else if (type[0] == 5)
                {
                    IPAddress newAddress = new IPAddress(data.Skip(16).Take(4).ToArray());
                    IPAddress newMask = new IPAddress(options[1]);
                    IPAddress newGateway = new IPAddress(options[3]);
                    Console.WriteLine("received Ack from {0}: address {1}, mask {2}, gateway {3}, server {4}", from, newAddress, newMask, newGateway, server);
                    // a printer takes a moment to apply new settings before it answers
                    System.Threading.Thread.Sleep(300);
                    if (refusal == null)
                    {
                        address = newAddress;
                        mask = newMask;
                        gateway = newGateway;
                    }
                    Send(udp, "Request (setting result: " + (refusal ?? "success") + ")", Packet(address, Options(3, fixedServer ?? server, refusal ?? "")));
                }
            }
        }

        private static void Send(UdpClient udp, string name, byte[] packet)
        {
            udp.Send(packet, packet.Length, new IPEndPoint(IPAddress.Broadcast, 67));
            Console.WriteLine("sent {0}: MAC {1}, address {2}, model {3}, mask {4}, gateway {5}", name, BitConverter.ToString(mac).Replace('-', ':'), address, model, mask, gateway);
        }

        private static byte[] Packet(IPAddress ciaddr, byte[] options)
        {
            byte[] packet = new byte[HeaderLength + options.Length];
            packet[0] = 1;
            packet[1] = 1;
            packet[2] = 6;
            Array.Copy(xid, 0, packet, 4, 4);
            packet[10] = 0x80;
            Array.Copy(ciaddr.GetAddressBytes(), 0, packet, 12, 4);
            Array.Copy(mac, 0, packet, 28, mac.Length);
            Array.Copy(options, 0, packet, HeaderLength, options.Length);
            return packet;
        }

        // Discover: tag, message, identifier, host name, vendor, end (155 bytes).
        // Request: the same with option info before the vendor and the server after it (165 bytes).
        // settingResult: null for no setting result, "" for success, else the error text.
        private static byte[] Options(byte messageType, IPAddress server, string settingResult)
        {
            List<byte> options = new List<byte>(MagicCookie);
            options.AddRange(new byte[] { 53, 1, messageType });
            options.AddRange(new byte[] { 61, 7, 1 }.Concat(mac));
            options.AddRange(Field(12, Encoding.ASCII.GetBytes("PRN" + BitConverter.ToString(mac).Replace("-", "")), 46));
            if (server != null)
            {
                options.AddRange(new byte[] { 55, 2, 1, 3 });
            }
            byte[] vendor = new byte[88];
            Encoding.ASCII.GetBytes(model, 0, Math.Min(model.Length, 14), vendor, 2);
            Array.Copy(mask.GetAddressBytes(), 0, vendor, 42, 4);
            Array.Copy(gateway.GetAddressBytes(), 0, vendor, 48, 4);
            if (settingResult != null)
            {
                vendor[56] = 0x11;
                Encoding.ASCII.GetBytes(settingResult, 0, Math.Min(settingResult.Length, 24), vendor, 59);
            }
            options.AddRange(Field(43, vendor, 88));
            if (server != null)
            {
                options.AddRange(new byte[] { 54, 4 }.Concat(server.GetAddressBytes()));
            }
            options.Add(255);
            return options.ToArray();
        }

        private static IEnumerable<byte> Field(byte code, byte[] value, int length)
        {
            byte[] field = new byte[length + 2];
            field[0] = code;
            field[1] = (byte)length;
            Array.Copy(value, 0, field, 2, Math.Min(value.Length, length));
            return field;
        }

        private static Dictionary<byte, byte[]> ParseOptions(byte[] data)
        {
            Dictionary<byte, byte[]> options = new Dictionary<byte, byte[]>();
            int i = HeaderLength + 4;
            while (i + 1 < data.Length && data[i] != 255)
            {
                int length = data[i + 1];
                options[data[i]] = data.Skip(i + 2).Take(length).ToArray();
                i += 2 + length;
            }
            return options;
        }
    }
}
