/*
 * Holds the header fields and payload of one ICMP message as plain settable properties. The type
 * and code are single bytes, and the other header fields are 16-bit. Nothing is validated or
 * computed here, and the checksum is kept exactly as set.
 */
using System;

namespace StreamGuard1.model.network
{
	/// <summary>
	/// The fields of an ICMP packet, serialized by PingUtility.
	/// </summary>
	public class NetworkIcmpPacket
	{
		private Byte type;
		private Byte subCode;
		private UInt16 checkSum;
		private UInt16 identifier;
		private UInt16 sequenceNumber;
		/// <summary>
		/// The setter stores the array reference, so later changes to that array show up here.
		/// </summary>
		private Byte[] data;

		public Byte Type
		{
			get
			{
				return this.type;
			}
			set
			{
				this.type = value;
			}
		}

		public Byte SubCode
		{
			get
			{
				return this.subCode;
			}
			set
			{
				this.subCode = value;
			}
		}

		public UInt16 CheckSum
		{
			get
			{
				return this.checkSum;
			}
			set
			{
				this.checkSum = value;
			}
		}

		public UInt16 Identifier
		{
			get
			{
				return this.identifier;
			}
			set
			{
				this.identifier = value;
			}
		}

		public UInt16 SequenceNumber
		{
			get
			{
				return this.sequenceNumber;
			}
			set
			{
				this.sequenceNumber = value;
			}
		}

		public Byte[] Data
		{
			get
			{
				return this.data;
			}
			set
			{
				this.data = value;
			}
		}
	}
}
