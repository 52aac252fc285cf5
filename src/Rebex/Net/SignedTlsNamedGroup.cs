using System;

namespace Rebex.Net
{
	/// <summary>
	/// A named group on the wire, together with whether a key share for it goes into the client hello.
	/// </summary>
	internal sealed class SignedTlsNamedGroup : IEquatable<SignedTlsNamedGroup>
	{
		/// <summary>
		/// Creates a group entry from its wire value.
		/// </summary>
		public SignedTlsNamedGroup(NamedGroup value, bool generateKeyShareInClientHello)
		{
			Value = value;
			GenerateKeyShareInClientHello = generateKeyShareInClientHello;
		}

		/// <summary>
		/// Gets the wire value of the group.
		/// </summary>
		public NamedGroup Value { get; private set; }

		/// <summary>
		/// Gets whether a key share for this group is sent in the client hello.
		/// </summary>
		public bool GenerateKeyShareInClientHello { get; private set; }

		public bool Equals(SignedTlsNamedGroup other)
		{
			if (ReferenceEquals(other, null))
				return false;
			return Value == other.Value && GenerateKeyShareInClientHello == other.GenerateKeyShareInClientHello;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as SignedTlsNamedGroup);
		}

		public override int GetHashCode()
		{
			return ((int)Value << 1) ^ (GenerateKeyShareInClientHello ? 1 : 0);
		}

		public override string ToString()
		{
			return string.Format("{0} (0x{1:X4}), key share: {2}", Value, (ushort)Value, GenerateKeyShareInClientHello);
		}
	}
}
