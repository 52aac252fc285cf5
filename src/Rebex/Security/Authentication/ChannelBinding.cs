/*
 * Holds TLS channel-binding data as an immutable pair of a specification and the bytes that
 * identify the connection. FromTlsData prepends the specification's prefix bytes to raw TLS data,
 * and CreateEmpty pairs a specification with ngigk.xvued. Equality and hashing combine the
 * specification with the byte array.
 */
using System;
using galnovex;

namespace Rebex.Security.Authentication
{
	/// <summary>
	/// Represents the bound server's TLS identity associated with the underlying connection
	/// which can be used to cryptographically bind application layer to it.
	/// </summary>
	public sealed class ChannelBinding : IEquatable<ChannelBinding>
	{
		/// <summary>
		/// The public constructor resolves the type through FromType, which returns a shared
		/// specification or throws for an unsupported type.
		/// </summary>
		public ChannelBinding(ChannelBindingType bindingType, byte[] bindingData)
			: this(ChannelBindingSpecification.FromType(bindingType), bindingData) { }

		internal ChannelBinding(ChannelBindingSpecification specification, byte[] bindingData)
		{
			if (specification == null)
				throw new ArgumentNullException("specification");
			if (bindingData == null)
				throw new ArgumentNullException("bindingData");

			this.Specification = specification;
			this.BindingData = bindingData;
		}

		/// <summary>
		/// Gets type of the channel binding.
		/// See the property <see cref="ChannelBindingType"/> for more information.
		/// </summary>
		public ChannelBindingType Type { get { return this.Specification.Type; } }

		internal ChannelBindingSpecification Specification { get; private set; }

		/// <summary>
		/// Gets data creating the channel binding
		/// </summary>
		public byte[] BindingData { get; private set; }

		/// <summary>
		/// Gets whether the channel binding is actually empty (<see cref="ChannelBindingType"/>.None)
		/// </summary>
		public bool IsEmpty
		{
			// True only for zero-length data, since the constructor has already ruled out null.
			get { return this.BindingData.Length == 0; }
		}

		#region -- Equals, GetHashCode, ToString -------------------------------------------------

		/// <summary>
		/// Returns <c>true</c> if the given instance is "equal" to this <see cref="ChannelBinding"/> instance.
		/// </summary>
		/// <param name="other">Another instance.</param>
		/// <returns><c>true</c> if the given instance is "equal" to this <see cref="ChannelBinding"/> instance, <c>false</c> if "not equal".</returns>
		public bool Equals(ChannelBinding other)
		{
			if (other == null)
				return false;
			if (this == other)
				return true;

			// byte[].Equals compares array references, not contents, so two bindings built from
			// separate arrays holding the same bytes are unequal.
			return this.Specification.Equals(other.Specification) && this.BindingData.Equals(other.BindingData);
		}

		/// <summary>
		/// Returns <c>true</c> if the given instance is "equal" to this <see cref="ChannelBinding"/> instance.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			if (this == obj)
				return true;

			return obj is ChannelBinding && Equals((ChannelBinding)obj);
		}

		/// <summary>
		/// Enables layout of a <see cref="ChannelBinding"/> instance in a hash table."/>
		/// </summary>
		/// <returns>Hash code.</returns>
		public override int GetHashCode()
		{
			// overflow OK
			return this.Specification.GetHashCode() * 397 ^ this.BindingData.GetHashCode();
		}

		/// <summary>
		/// Textual descritpion of this instance, for debugging purposes only.
		/// </summary>
		/// <returns>Always non-empty string.</returns>
		public override string ToString()
		{
			return vsbil.qxubk("Specification: {0}, IsEmpty: {1}", this.Specification, IsEmpty);
		}

		#endregion

		/// <summary>
		/// CBT from TLS connection
		/// </summary>
		internal static ChannelBinding FromTlsData(ChannelBindingSpecification specification, byte[] tlsData)
		{
			// Example: the tls-unique prefix is 11 ASCII bytes, so 12 bytes of TLS data give a
			// 23-byte array with the prefix at offset 0 and the data at offset 11; tlsData must
			// not be null.
			var prefix = specification.PrefixBytes;
			var bd = new byte[prefix.Length + tlsData.Length];
			prefix.CopyTo(bd, 0);
			tlsData.CopyTo(bd, prefix.Length);
			return new ChannelBinding(specification, bd);
		}

		internal static ChannelBinding CreateEmpty(ChannelBindingSpecification specification)
		{
			return new ChannelBinding(specification, ngigk.xvued);
		}
	}
}
