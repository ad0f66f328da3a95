/*
 * Asks an NTP server over UDP for the current time and converts the reply into a local DateTime.
 * GetNetworkTime sends a 48-byte client request, reads the reply's transmit timestamp and uses
 * SwapEndianness on its big-endian words before scaling them to milliseconds since 1900.
 */
using System;
using System.Net;
using System.Net.Sockets;


namespace Revit.PelbeRen.Common
{
    internal static class NtpTime
    {
        public static DateTime GetNetworkTime(string ntpServer = "pool.ntp.org")
        {
            byte[] ntpData = new byte[48];
            ntpData[0] = 0x1B; // LI = 0 (no warning), VN = 3 (IPv4 only), Mode = 3 (Client Mode)

            IPAddress[] addresses = Dns.GetHostEntry(ntpServer).AddressList;
            // Port 123 is the NTP port; only the first resolved address is used.
            IPEndPoint ipEndPoint = new IPEndPoint(addresses[0], 123);

            using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                socket.Connect(ipEndPoint);
                socket.Send(ntpData);
                socket.ReceiveTimeout = 3000; // 3-second timeout
                socket.Receive(ntpData);
            }

            // Bytes 40 to 47 hold the transmit timestamp: whole seconds since 1900, then a 32-bit
            // fraction of a second.
            ulong intPart = BitConverter.ToUInt32(ntpData, 40);
            ulong fractPart = BitConverter.ToUInt32(ntpData, 44);

            // NTP uses big-endian, .NET uses little-endian
            intPart = SwapEndianness(intPart);
            fractPart = SwapEndianness(fractPart);

            // The fraction is scaled over 2^32, e.g. 0x80000000 gives 500 ms.
            ulong milliseconds = (intPart * 1000) + ((fractPart * 1000) / 0x100000000L);

            DateTime networkDateTime = (new DateTime(1900, 1, 1)).
                AddMilliseconds((long)milliseconds);

            return networkDateTime.ToLocalTime();
        }

        /// <summary>
        /// Reverses the four bytes of the low 32 bits.
        /// </summary>
        private static uint SwapEndianness(ulong x)
        {
            return (uint)(((x & 0x000000ff) << 24) +
                          ((x & 0x0000ff00) << 8) +
                          ((x & 0x00ff0000) >> 8) +
                          ((x & 0xff000000) >> 24));
        }
    }
}
