using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using StreamGuard1.model.network;

namespace StreamGuard1.service.util
{
    /// <summary>
    /// This class provides network related utilities.  It should be
    /// used as a utility class, not an object.
    /// </summary>
    class PingUtility
    {
        private const int SOCKET_ERROR = -1;
        /// <summary>
        /// ICMP type 8 is an echo request; replies come back as type 0.
        /// </summary>
        private const int ICMP_ECHO = 8;
        /// <summary>
        /// Receive timeout in milliseconds applied to each reply wait.
        /// </summary>
        private const int SOCKET_TIMEOUT = 3000;

        public PingUtility()
        {
        }

        /// <summary>
        /// This method sends ICMP packets to a target IP address, and
		/// measures the response time.  Certain ISPs may employ measures
		/// to deter ping response by establishing denial of service
		/// thresholds.  This is an invisible network block as the client
		/// NEVER gets notified that they had blocked communication.
        /// </summary>
        /// <param name="address">The ip address of the host</param>
		/// <param name="iterations">How many times to ping</param>
        public static ArrayList getPingTimes(IPAddress address, Int32 iterations)
        {
			Int32 start = 0, elapsed = 0;
			ArrayList results = new ArrayList();
            Socket sock = null;

            try
            {
                // Raw ICMP sockets usually need administrator rights on Windows, otherwise
                // construction throws.
                sock = new Socket(
                    AddressFamily.InterNetwork,
                    SocketType.Raw,
                    ProtocolType.Icmp);
                EndPoint ep = new IPEndPoint(address, 0);
                // ReceiveFrom needs an endpoint of the socket's address family to fill in; it is
                // overwritten by the sender.
                EndPoint fromep = new IPEndPoint(IPAddress.Any, 0);

                int size = 0;
                NetworkIcmpPacket packet = new NetworkIcmpPacket();
                for (int x = 0; x < iterations; x++)
                {
                    packet.Type = ICMP_ECHO;
                    packet.SubCode = 0;
                    // The checksum must be zero while it is computed, then the packet is
                    // serialized again with the real value.
                    packet.CheckSum = 0;
                    packet.Identifier = 45;
                    packet.SequenceNumber = 0;
                    int pingData = 32;

                    packet.Data = new Byte[pingData];
                    for (var i = 0; i < pingData; i++)
                    {
                        packet.Data[i] = (byte)'#';
                    }
                    // 8 bytes of ICMP header plus 32 bytes of payload give a 40-byte packet.
                    size = pingData + 8;
                    /* Create an array of bytes to house the serialized packet. */
                    Byte[] bArray = new byte[size];

                    int bResult = Serialize(packet, 
                                        bArray,
                                        size, 
                                        pingData);
                    

                    double numDouble = Convert.ToDouble(bResult);
                    // Rounds up so an odd byte count still gets a final word, e.g. 40 bytes give
                    // 20 words.
                    double exact_nBase = System.Math.Ceiling(numDouble / 2);
                    int nBase = Convert.ToInt32(exact_nBase);
                    UInt16[] UIntArray = new UInt16[nBase];
                    int j = 0;

                    for (var i = 0; i < nBase; i++)
                    {
                        UIntArray[i] = BitConverter.ToUInt16(bArray, j);
                        j += 2;
                    }

                    /* Obtain the checksum of the entire packet. */
                    UInt16 checkSum = checksum(UIntArray, nBase);

                    /* Update the checksum member of the packet. */
                    packet.CheckSum = checkSum;

                    /* Reconstruct the packet that will be sent.  This time the */
                    /* packet is sent because the checksum is valid. */
                    Byte[] sendBuffer = new Byte[size];
                    bResult = Serialize(packet,
                                        sendBuffer,
                                        size, 
                                        pingData);
                    

                    // TickCount has millisecond resolution, so fast replies on a local network may
                    // measure as 0.
                    start = Environment.TickCount;
                    sock.SendTo(sendBuffer, size, SocketFlags.None, ep);

                    /* Set a timeout of 3 seconds on the socket. */
                    sock.SetSocketOption(SocketOptionLevel.Socket,
                        SocketOptionName.ReceiveTimeout, SOCKET_TIMEOUT);

                    /* Attempt to get a response back from the host. */
                    Byte[] recvBuf = new Byte[256];
                    // A raw socket may receive any ICMP packet arriving at the host, not only the
                    // reply to this request.
                    sock.ReceiveFrom(recvBuf, 256, SocketFlags.None, ref fromep);

                    elapsed = Environment.TickCount - start;

                    // One entry per iteration in milliseconds; zero or negative iterations give an
                    // empty list.
                    results.Add(elapsed);                   
                }
            }
            finally
            {
                if (sock != null)
                {
                    sock.Close();
                }
            }
            
			return results;
        }

        /// <summary>
        /// This method is used to serialize a ICMP packet to an Byte array.
        /// The packets being serialized don't actually have to be ICMP related
        /// packets.  This method could be used to serialize any Packet passed
        /// into the method as the parameter.
        /// </summary>
        /// <param name="packet">ICMP packet</param>
        /// <param name="Buffer">Byte array to which the packet content will be serialized to</param>
        /// <param name="PacketSize">Length of Byte Array to which the packet will be serialized to</param>
        /// <param name="PingData">Length of additional metadata included in the packet</param>
        /// <returns>int - the number of bytes written on success, -1 on error</returns>
        private static Int32 Serialize(NetworkIcmpPacket packet, Byte[] Buffer, int PacketSize, int PingData)
        {
            int cbReturn = 0, index = 0;

            Byte[] ICMP_type = new byte[1];
            ICMP_type[0] = packet.Type;

            Byte[] ICMP_code = new byte[1];
            ICMP_code[0] = packet.SubCode;

            // BitConverter uses the machine's byte order, and the checksum is computed over words
            // read back the same way, so the sum stays consistent.
            Byte[] ICMP_checksum = BitConverter.GetBytes(packet.CheckSum);
            Byte[] ICMP_id = BitConverter.GetBytes(packet.Identifier);
            Byte[] ICMP_seq = BitConverter.GetBytes(packet.SequenceNumber);

            /* Copy Operations.. */
            Array.Copy(ICMP_type, 0, Buffer, index, ICMP_type.Length);
            index = index + ICMP_type.Length;

            Array.Copy(ICMP_code, 0, Buffer, index, ICMP_code.Length);
            index = index + ICMP_code.Length;

            Array.Copy(ICMP_checksum, 0, Buffer, index, ICMP_checksum.Length);
            index = index + ICMP_checksum.Length;
            
            Array.Copy(ICMP_id, 0, Buffer, index	, ICMP_id.Length);
            index = index + ICMP_id.Length;
            
            Array.Copy(ICMP_seq, 0, Buffer, index, ICMP_seq.Length);
            index = index + ICMP_seq.Length;

            Array.Copy(packet.Data, 0, Buffer, index, PingData);
            index = index + PingData;

            // Returns -1 when the fields written do not add up to the expected size.
            if (index != PacketSize)
            {
                cbReturn = -1;
                return cbReturn;
            }

            cbReturn = index;

            return cbReturn;
        }

        /// <summary>
        /// This method is used to calculate the checksum of a ICMP packet.
        /// </summary>
        /// <param name="buffer">The packet's 16-bit words over which the checksum is calculated</param>
        /// <param name="size">Number of words in the buffer to include</param>
        /// <returns>UInt16 - checksum</returns>
        private static UInt16 checksum(UInt16[] buffer, int size)
        {
            int cksum = 0;
            int buff = 0;

            while (size > 0)
            {
                cksum += buffer[buff];
                buff++;
                size--;
            }

            // Folds the carries above 16 bits back into the low word, as one's-complement addition
            // requires.
            cksum = (cksum >> 16) + (cksum & 0xffff);
            // A second fold catches a carry produced by the first.
            cksum += (cksum >> 16);

            return (UInt16)~cksum;
        }

        /// <summary>
        /// Returns every address the name resolves to; an unknown name makes Dns.GetHostEntry
        /// throw.
        /// </summary>
        public static IPAddress[] nameServerLookup(String fqdn)
        {
            IPHostEntry result = Dns.GetHostEntry(fqdn);

            return result.AddressList;

        }
   }
}
