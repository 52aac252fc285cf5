/*
 * Keeps cryptographic items in one list that both a typed generic layer and a non-generic base
 * read, so counts, enumeration and encoding all see the same items. Every change goes through a
 * virtual Internal method that first rejects null values and then refuses the change once
 * sqpre has been called, while reads skip both checks. The base class also takes part in
 * ASN.1 decoding and DER encoding. Decoded child elements are stored on the element the collection
 * was built from, and writing emits that element with the list's items as its children. As an
 * owhmv node the collection checks its own element type, leaves child nodes to the derived class
 * and writes its items as the children of that element.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using Rebex.Asn1;

namespace Rebex.Security.Cryptography
{
	/// <summary>Represents a collection of cryptographic items.</summary>
	public abstract class CryptographicCollection<T> : CryptographicCollection, IList<T>
	{
		/// <summary>
		/// The same instance as the base class's underlyingList, so changes made here show up in
		/// Count, the non-generic enumerator and DER output.
		/// </summary>
		readonly List<T> list;
		bool isReadOnly;

		internal CryptographicCollection(Asn1Element asn1) :
			base(asn1, new List<T>())
		{
			// The cast always succeeds because the constructor has just handed a new List<T> to
			// the base, and reusing it keeps the typed and untyped views on one list.
			list = (List<T>)InternalList;
		}

		internal CryptographicCollection(galnovex.impwc type) :
			base(type, new List<T>())
		{
			list = (List<T>)InternalList;
		}

		internal IList<T> InternalItems => list;
		/// <summary>
		/// The item list that owhmv decoding of a derived class fills.
		/// </summary>
		internal List<T> somri => list;
		internal IList<T> InnerList => list;
		/// <summary>
		/// One-way switch, since no member clears the flag again.
		/// </summary>
		internal void sqpre() => isReadOnly = true;

		internal void ValidateWriteAccess()
		{
			if (isReadOnly)
				throw new CryptographicException("Collection is read-only.");
		}

		/// <summary>
		/// For reference types only null is refused; for a non-nullable value type T the comparison
		/// is always false, so nothing is rejected.
		/// </summary>
		internal virtual void ValidateValue(T value, string argName)
		{
			if (value == null)
				throw new System.ArgumentNullException(argName);
		}

		/// <summary>Is the collection read-only?</summary>
		public bool IsReadOnly => isReadOnly;

		/// <summary>Adds an item to the collection.</summary>
		public void Add(T item) => InternalAdd(item);
		internal virtual void InternalAdd(T item)
		{
			// The value is checked before write access, so adding null to a read-only collection
			// throws ArgumentNullException rather than CryptographicException.
			ValidateValue(item, nameof(item));
			ValidateWriteAccess();
			list.Add(item);
		}

		/// <summary>Empties the collection.</summary>
		public void Clear() => InternalClear();
		internal virtual void InternalClear()
		{
			ValidateWriteAccess();
			list.Clear();
		}

		/// <summary>Determines whether the collection contains a specific value.</summary>
		public bool Contains(T item) => list.Contains(item);

		/// <summary>Determines the index of a specific item in the collection.</summary>
		public int IndexOf(T item) => list.IndexOf(item);

		/// <summary>Copies the collection to an array, starting at a particular index.</summary>
		public void CopyTo(T[] array, int index) => list.CopyTo(array, index);

		/// <summary>Removes the first occurrence of a specific object from the collection.</summary>
		public bool Remove(T item) => InternalRemove(item);
		internal virtual bool InternalRemove(T item)
		{
			// Removal checks no value, so removing null or an absent item returns false, but it
			// still throws when the collection is read-only.
			ValidateWriteAccess();
			return list.Remove(item);
		}

		/// <summary>Removes the item at the specified index.</summary>
		public void RemoveAt(int index) => InternalRemoveAt(index);
		internal virtual void InternalRemoveAt(int index)
		{
			ValidateWriteAccess();
			list.RemoveAt(index);
		}

		/// <summary>Inserts an item to the collection at the specified index.</summary>
		public void Insert(int index, T item) => InternalInsert(index, item);
		internal virtual void InternalInsert(int index, T item)
		{
			ValidateValue(item, nameof(item));
			ValidateWriteAccess();
			list.Insert(index, item);
		}

		/// <summary>Gets or sets the item at the specified index.</summary>
		public T this[int index]
		{
			get { return list[index]; }
			set { InternalSet(index, value); }
		}
		/// <summary>
		/// An out-of-range index is reported by the List indexer only after both checks have
		/// passed.
		/// </summary>
		internal virtual void InternalSet(int index, T value)
		{
			ValidateValue(value, nameof(value));
			ValidateWriteAccess();
			list[index] = value;
		}

		/// <summary>Returns an enumerator that iterates through the collection.</summary>
		public new IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)list).GetEnumerator();
		IEnumerator<T> IEnumerable<T>.GetEnumerator() => GetEnumerator();
	}

	/// <summary>Represents a collection of cryptographic items.</summary>
	public abstract class CryptographicCollection : Asn1CryptoMethods, galnovex.owhmv, IEnumerable, ICollection
	{
		readonly Asn1Element constructedWith;
		readonly IList underlyingList;

		internal CryptographicCollection(Asn1Element asn1, IList underlyingList)
		{
			this.constructedWith = asn1;
			this.underlyingList = underlyingList;
		}

		/// <summary>
		/// The universal type numbers of impwc are the tag values of Asn1Tag.
		/// </summary>
		internal CryptographicCollection(galnovex.impwc type, IList underlyingList)
			: this(new Asn1Element((Rebex.Internal.Asn1Tag)(int)type), underlyingList)
		{
		}

		private galnovex.impwc ElementType => (galnovex.impwc)(int)constructedWith.Tag;

		void galnovex.owhmv.mukxj(galnovex.impwc type, bool constructed, int tag)
		{
			galnovex.kpdfr.jrjjg(ElementType, type, constructed);
		}

		galnovex.owhmv galnovex.owhmv.tbfyx(galnovex.impwc type, bool constructed, int tag)
		{
			// A derived collection that is decoded as an owhmv node creates its own items.
			throw new System.NotSupportedException("The collection does not implement an ASN.1 parser.");
		}

		void galnovex.owhmv.izzcn(byte[] buffer, int offset, int count)
		{
		}

		void galnovex.owhmv.bcyuv()
		{
		}

		void galnovex.owhmv.bbgut(galnovex.gqxtn writer)
		{
			// The items are written in list order, or sorted by encoding for a SET OF.
			writer.nmlrk(ElementType, new ArrayList(underlyingList));
		}

		void Asn1CryptoMethods.ConsumeChildElement(Asn1Element child, bool explicitInUse, int explicitToken)
		{
			// Decoded children are not turned into items here; they are kept on the element the
			// collection was constructed with.
			Asn1Decoder.SaveChild(constructedWith, child, explicitInUse);
		}

		Asn1CryptoMethods Asn1CryptoMethods.ParseChildElement(Asn1Element child, bool explicitInUse, int explicitToken)
		{
			// The collection cannot build child objects itself, so decoding has to go through
			// ConsumeChildElement.
			throw new System.NotSupportedException("The collection does not implement an ASN.1 parser.");
		}

		void Asn1CryptoMethods.ConsumeChildContent(byte[] content, int pos, int len)
		{
		}

		void Asn1CryptoMethods.SavedChildrenParsed()
		{
		}

		/// <summary>Gets the number of items in the collection.</summary>
		public int Count => underlyingList.Count;

		/// <summary>Returns an enumerator that iterates through the collection.</summary>
		public IEnumerator GetEnumerator() => underlyingList.GetEnumerator();

		void Asn1CryptoMethods.DerWrite(DerWriter wr)
		{
			// Writes the original element with the live list as its children, so items added or
			// removed after construction are reflected in the output.
			wr.WriteRawChildren(constructedWith, underlyingList);
		}

		#region ICollection

		/// <summary>Gets a value indicating whether access to the <see cref="T:System.Collections.IList" /> is synchronized (thread safe).</summary>
		public bool IsSynchronized => underlyingList.IsSynchronized;

		/// <summary>Copies the elements of the <see cref="T:System.Collections.ICollection" /> to an <see cref="T:System.Array" />, starting at a particular <see cref="T:System.Array" /> index.</summary>
		public void CopyTo(System.Array array, int index) => underlyingList.CopyTo(array, index);

		/// <summary>Gets an object that can be used to synchronize access to the <see cref="T:System.Collections.IList" />.</summary>
		public object SyncRoot => underlyingList.SyncRoot;

		/// <summary>
		/// This is the list that the generic constructor casts back to List&lt;T&gt;.
		/// </summary>
		internal IList InternalList => underlyingList;

		#endregion ICollection
	}
}
