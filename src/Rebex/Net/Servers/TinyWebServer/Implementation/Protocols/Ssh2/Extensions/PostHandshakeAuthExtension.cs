/*
 * Post-handshake auth extension with an empty body: its data is only a two-byte length that must
 * be zero. A shared Instance is built for the ClientHello direction. All instances compare equal
 * and hash by type, so they are interchangeable in equality checks.
 */
using System;

namespace Rebex.Net.Servers.TinyWebServer.Implementation.Protocols.Ssh2.Extensions
{
	internal class PostHandshakeAuthExtension : Ssh2Extension, IEquatable<PostHandshakeAuthExtension>
	{
		/// <summary>
		/// Passed to the base constructor and written by SerializeData. Parsing requires the
		/// received length to equal it.
		/// </summary>
		private const ushort DataLength = 0;

		#region Constructors

		public PostHandshakeAuthExtension(ExtensionDirection extensionDirection)
				: base(ExtensionType.PostHandshakeAuth, extensionDirection, DataLength)
		{
		}

		public PostHandshakeAuthExtension(galnovex.twqcv<byte> data, ExtensionDirection extensionDirection)
				: base(ExtensionType.PostHandshakeAuth, data, extensionDirection)
		{
			DeserializeData();
		}

		#endregion Constructors

		public static PostHandshakeAuthExtension Instance => _instance;

		#region Equality members

		public bool Equals(PostHandshakeAuthExtension other)
		{
			return true;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			return obj is PostHandshakeAuthExtension && Equals((PostHandshakeAuthExtension)obj);
		}

		public override int GetHashCode()
		{
			return GetType().GetHashCode();
		}

		#endregion

		protected override ushort GetDataLength()
		{
			return DataLength;
		}

		protected override void SerializeData(BigEndianDataWriter writer)
		{
			writer.Write(DataLength);
		}

		private void DeserializeData()
		{
			using (BigEndianDataReader reader = BufferPool.BigEndianDataReader.ReadFrom(_rawData))
			{
				// A nonzero length and any byte after it are both rejected, and the length is
				// checked first.
				if (reader.ReadUInt16() != DataLength || !SerializationHelper.AllBytesAreRead(reader))
				{
					throw new ProtocolException("Invalid raw (byte[]) data for extension.");
				}
			}
		}

		/// <summary>
		/// The static initializer runs once for the type, so Instance always returns the same
		/// object.
		/// </summary>
		private static readonly PostHandshakeAuthExtension _instance = new PostHandshakeAuthExtension(ExtensionDirection.ClientHello);
	}
}
