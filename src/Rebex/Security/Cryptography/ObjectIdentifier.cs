/*
 * Holds an object identifier as a dotted string plus a display name. The string constructors treat
 * null or empty as the empty identifier. Any other string is checked by running Asn1.SerializeOid
 * on it, so malformed text fails at construction. The display name is the one supplied or, when
 * none is given, the built-in lookup, which returns the identifier itself. Parse reads bytes back
 * through Asn1.Deformat, while Encode and ToArray produce bytes through two different serializers,
 * and ToArray(bool) chooses between them.
 */
using System;
using Rebex.Security.Cryptography.Internal;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// Represents an object identifier.
	/// </summary>
	/// <doc.id>6385</doc.id>
	public sealed class ObjectIdentifier
	{
		/// <summary>
		/// Holds the dotted identifier text. It is the empty string for the empty identifier, and
		/// it stays null only on instances built by the parameterless constructor before
		/// InitializeOid runs.
		/// </summary>
		private string oid;
		private string friendlyName;

		///<exclude/>
		internal ObjectIdentifier() { }

		#region .ctors

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="T:Rebex.Security.Cryptography.ObjectIdentifier"/> class
		/// using an existing object identifier.
		/// </summary>
		/// <param name="oid">
		/// An <b>ObjectIdentifier</b> object whose values are used to
		/// initialize the <b>ObjectIdentifier</b> object.
		/// </param>
		/// <exception cref="T:System.ArgumentNullException">
		/// <i>oid</i> is a null reference (<b>Nothing</b> in Visual Basic).
		/// </exception>
		public ObjectIdentifier(ObjectIdentifier oid)
		{
			if (oid == null)
				throw new ArgumentNullException("oid");

			// Copies both fields as they stand, without validating again or repeating the
			// display-name lookup.
			this.oid = oid.oid;
			this.friendlyName = oid.friendlyName;
		}

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="T:Rebex.Security.Cryptography.ObjectIdentifier"/> class
        /// using an object identifier string.
        /// </summary>
        /// <param name="oid">
        /// A string representing an object identifier.
        /// </param>
        /// <exception cref="T:System.FormatException">
        /// <i>oid</i> cannot be parsed as an OID value.
        /// </exception>
        public ObjectIdentifier(string oid)
			: this(oid, null)
		{
		}

		/// <summary>
		/// Converts a string into an <b>ObjectIdentifier</b> object.
		/// </summary>
		/// <param name="oid">
		/// A string representing an object identifier.
		/// </param>
		/// <returns>
		/// An <b>ObjectIdentifier</b> object.
		/// </returns>
		/// <exception cref="T:System.ArgumentNullException">
		/// <i>oid</i> is a null reference (<b>Nothing</b> in Visual Basic).
		/// </exception>
		/// <exception cref="T:System.FormatException">
		/// <i>oid</i> cannot be parsed as an OID value.
		/// </exception>
		public static implicit operator ObjectIdentifier(string oid)
		{
			// Unlike the string constructor, which turns null into the empty identifier, the
			// conversion rejects null, so assigning a null string to an ObjectIdentifier throws.
			if (oid == null)
				throw new ArgumentNullException("oid");
			return new ObjectIdentifier(oid);
		}

		/// <summary>
		/// Reconstructs an object from its compact OID (BER) encoding.
		/// </summary>
		/// <param name="buffer">
		/// A byte array containing the compact OID (BER) value.
		/// </param>
		/// <returns>
		/// An <b>ObjectIdentifier</b> that corresponds to the object identifier.
		/// </returns>
		public static ObjectIdentifier Parse(byte[] buffer)
		{
			return Asn1.Deformat(buffer).OidValue;
		}

		internal ObjectIdentifier(string oid, string friendlyName)
		{
			// NOTE: parameters are validated!

			if ((oid == null) || (oid.Length == 0))
			{
				// "empty" OID is a valid case now
				this.oid = "";
				// Both fields become empty strings here, so an empty identifier skips validation
				// and the name lookup, and any supplied friendly name is dropped.
				this.friendlyName = "";
				return;
			}

			ValidateOid(oid); // will throw exception on error

			// Reached only after validation succeeded, so an invalid string never lands in the
			// fields.
			InitializeOid(oid, friendlyName);
		}
		#endregion .ctors

		internal void InitializeOid(string oid, string friendlyName)
		{
			this.oid = oid;

			// A null or empty name counts as none given; for example InitializeOid("1.2.3", null)
			// leaves the display name "1.2.3", because the lookup returns the identifier itself.
			if ((friendlyName == null) || (friendlyName.Length == 0))
			{
				// alternative special-case handling:
				this.friendlyName = GetBuiltInFriendlyName(oid);
				if (this.friendlyName == null)
					this.friendlyName = oid;
			}
			else
			{
				this.friendlyName = friendlyName;
			}
		}

		/// <summary>
		/// Gets an OID value.
		/// </summary>
		/// <value>
		/// The OID value of the current <b>ObjectIdentifier</b> object.
		/// </value>
		public string Value
		{
			get { return oid; }
		}

		/// <summary>
		/// Retrieves a compact OID (BER) encoding of the object.
		/// </summary>
		/// <returns>
		/// A byte array containing the DER value.
		/// </returns>
		public byte[] Encode()
		{
			// Wraps the string in an Asn1 node and formats it with Asn1Formatter, a separate route
			// from the SerializeOid call used by ToArray().
			return Asn1Formatter.Format(new Asn1(oid));
		}

		/// <summary>
		/// Retrieves a compact OID (BER) encoding of the object.
		/// </summary>
		/// <returns>
		/// A byte array containing the DER value.
		/// </returns>
		public byte[] ToArray()
		{
			return Asn1.SerializeOid(oid);
		}

		/// <summary>
		/// Retrieves a compact OID (BER) encoding of the object.
		/// </summary>
		/// <param name="useDer">
		/// A value that indicates whether to use the DER encoding.
		/// </param>
		/// <returns>
		/// A byte array containing the DER value.
		/// </returns>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.ComponentModel.Browsable(false)]
		public byte[] ToArray(bool useDer)
		{
			// true selects Encode and false selects ToArray(), so the overloads differ only in
			// which serializer runs.
			if (useDer)
			{
				return Encode();
			}
			return ToArray();
		}

		/// <summary>
		/// Validates the OID string.
		/// </summary>
		private static void ValidateOid(string oid)
		{
			// The serialized bytes are discarded; the call is made only so that a malformed string
			// throws.
			Asn1.SerializeOid(oid); // this will do
		}

		/// <summary>
		/// Returns the OID as a string.
		/// </summary>
		/// <returns>
		/// The OID value of the current <b>ObjectIdentifier</b> object.
		/// </returns>
		public override String ToString()
		{
			return oid;
		}

		/// <summary>
		/// Gets the built-in name of the object identifier (if any).
		/// </summary>
		/// <param name="oid">
		/// An OID.
		/// </param>
		/// <returns>
		/// The built-in name of the <i>oid</i> parameter.
		/// </returns>
		private static string GetBuiltInFriendlyName(string oid)
		{
			// Returns its argument unchanged, so without a supplied name the display name equals
			// the identifier string.
			return oid;
		}
	}
}
