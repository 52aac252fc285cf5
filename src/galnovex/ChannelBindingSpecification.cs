/*
 * Describes the two supported channel-binding kinds, each with a text prefix and that prefix's
 * ASCII bytes, and keeps one shared instance per kind. The constructor accepts only types from
 * TlsUnique through TlsServerEndPoint and looks up both prefixes, so every instance has a type and
 * prefix that match. ChannelBinding uses PrefixBytes to build its data and Equals to compare
 * specifications.
 */
using System;
using Rebex;
using Rebex.Security.Authentication;

namespace galnovex
{
	internal sealed class ChannelBindingSpecification : IEquatable<ChannelBindingSpecification>
	{
		private const string TlsUniquePrefix = "tls-unique:";
		private const string TlsServerEndPointPrefix = "tls-server-end-point:";
		/// <summary>
		/// These arrays must be initialized before the shared instances further down: static
		/// initializers run in textual order, and the constructor reads the arrays through
		/// GetPrefixBytes, so moving them below would leave PrefixBytes null.
		/// </summary>
		private static readonly byte[] tlsUniquePrefixBytes = EncodingTools.ASCII.GetBytes(TlsUniquePrefix);
		private static readonly byte[] tlsServerEndPointPrefixBytes = EncodingTools.ASCII.GetBytes(TlsServerEndPointPrefix);

		public ChannelBindingSpecification(ChannelBindingType type)
		{
			// The range check relies on the enum's declaration order, and a value inside the range
			// that has no case in GetPrefix still throws there.
			if (type < ChannelBindingType.TlsUnique || type > ChannelBindingType.TlsServerEndPoint)
				throw new ArgumentException("type");

			this.Type = type;
			this.UniquePrefix = GetPrefix(type);
			this.PrefixBytes = GetPrefixBytes(type);
		}

		/// <summary>
		/// Gets the CBT mode.
		/// </summary>
		public ChannelBindingType Type { get; private set; }

		/// <summary>
		/// Gets string prefixed to every CBT data, uniquelly identifying the channel binding information.
		/// </summary>
		public string UniquePrefix { get; private set; }

		/// <summary>
		/// Gets bytes prefixed to every CBT data, uniquelly identifying the channel binding information.
		/// </summary>
		internal byte[] PrefixBytes { get; private set; }

		#region -- Equals, GetHashCode, ToString -------------------------------------------------

		/// <summary>
		/// Returns <c>true</c> if the given instance is "equal" to this Authorization instance.
		/// </summary>
		/// <param name="other">Another instance.</param>
		/// <returns><c>true</c> if the given instance is "equal" to this <see cref="ChannelBindingSpecification" /> instance, <c>false</c> if "not equal".</returns>
		public bool Equals(ChannelBindingSpecification other)
		{
			if (other == null)
				return false;
			if (this == other)
				return true;

			// Strings compare by value here, so instances from separate constructor calls with the
			// same type are equal.
			return this.Type == other.Type && this.UniquePrefix == other.UniquePrefix;
		}

		/// <summary>
		/// Returns <c>true</c> if the given instance is "equal" to this <see cref="ChannelBindingSpecification" /> instance.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			if (this == obj)
				return true;

			return obj is ChannelBindingSpecification && Equals((ChannelBindingSpecification)obj);
		}

		/// <summary>
		/// Enables layout of a <see cref="ChannelBindingSpecification"/> instance in a hash table."/>
		/// </summary>
		/// <returns>Hash code.</returns>
		public override int GetHashCode()
		{
			// overflow OK
			return ((int)this.Type) * 397 ^ this.UniquePrefix.GetHashCode();
		}

		/// <summary>
		/// Textual descritpion of this instance, for debugging purposes only.
		/// </summary>
		/// <returns>Always non-empty string.</returns>
		public override string ToString()
		{
			return vsbil.qxubk("Type: {0}, UniquePrefix: {1}", this.Type, this.UniquePrefix);
		}

		#endregion

		public static ChannelBindingSpecification TlsUnique { get { return tlsUnique; } }
		private static readonly ChannelBindingSpecification tlsUnique = new ChannelBindingSpecification(ChannelBindingType.TlsUnique);

		public static ChannelBindingSpecification TlsServerEndPoint { get { return tlsServerEndPoint; } }
		private static readonly ChannelBindingSpecification tlsServerEndPoint = new ChannelBindingSpecification(ChannelBindingType.TlsServerEndPoint);

		internal static ChannelBindingSpecification FromType(ChannelBindingType specification)
		{
			switch (specification)
			{
				case ChannelBindingType.TlsUnique: return TlsUnique;
				case ChannelBindingType.TlsServerEndPoint: return TlsServerEndPoint;
				// Every type the constructor accepts already has a shared instance, so this case
				// never returns and always ends in an ArgumentException.
				default: return new ChannelBindingSpecification(specification);
			}
		}

		private static byte[] GetPrefixBytes(ChannelBindingType type)
		{
			switch (type)
			{
				// Returns the shared static array, so every instance of a kind holds the same
				// array object.
				case ChannelBindingType.TlsUnique: return tlsUniquePrefixBytes;
				case ChannelBindingType.TlsServerEndPoint: return tlsServerEndPointPrefixBytes;
				default: throw new ArgumentException("bindingType");
			}
		}

		private static string GetPrefix(ChannelBindingType type)
		{
			switch (type)
			{
				case ChannelBindingType.TlsUnique: return TlsUniquePrefix;
				case ChannelBindingType.TlsServerEndPoint: return TlsServerEndPointPrefix;
				default: throw new ArgumentException("type");
			}
		}
	}
}
