using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;

namespace galnovex
{
	// Diffie-Hellman key exchange.
	[System.Security.SecuritySafeCritical]
	internal class dmzgr : wsqnd, vwlhi, krydw, hxcqy
	{
		public dmzgr(yprzc obfuscationProvider) : base(obfuscationProvider)
		{
		}

		public override bool boqqh(beyft derivationInfo)
		{
			return false;
		}

		public byte[] qkdye()
		{
			return rzthv.tqjkt(upucr());
		}

		public virtual KeyMaterialDeriver yvzxq(byte[] otherPartyPublicKey)
		{
			twixp();
			return sjhiy(otherPartyPublicKey);
		}

		public byte[] ocfih(byte[] otherPartyPublicKey)
		{
			twixp();
			return aqjgp.nsuqr(ofvah(otherPartyPublicKey));
		}

		public void pzcjv(DiffieHellmanParameters parameters)
		{
			// A non-empty private value X selects a private key import; otherwise a non-empty
			// public value Y selects a public key import; with neither, the parameters are handed
			// on as-is.
			if (parameters.X != null && parameters.X.Length != 0)
			{
				byte[] key_blob = rzthv.pbfzp(parameters, true, true);
				qcvcw(key_blob);
			}
			else
			{
				if (parameters.Y != null && parameters.Y.Length != 0)
				{
					byte[] key_blob = rzthv.pbfzp(parameters, false, true);
					dlehf(key_blob);
				}
				else
				{
					phbap((object)parameters);
				}
			}
		}

		public override void sfnum(Rebex.Security.Cryptography.Pkcs.PublicKeyInfo publicKeyInfo)
		{
			twixp();
			throw new NotSupportedException();
		}

		// Exports the current DiffieHellmanParameters values.
		// @includePrivateParameters true to include private parameters; otherwise, false.
		public DiffieHellmanParameters opbth(bool includePrivateParameters)
		{
			twixp();

			// When no key exists yet, one is created first so the export below has something to
			// read.
			if (!this.gjrln())
			{
				phbap(null);
			}

			// Private parameters are returned only when requested and the key holds a private
			// part; otherwise only the public parameters come back, even if
			// includePrivateParameters was true.
			if (includePrivateParameters && this.pchfo)
			{
				return rzthv.zjdhn(this.syhgv());
			}
			return rzthv.uotbq(upucr());
		}

		/// <summary>
		/// Invoked when a parameter is being set on a handle.
		/// </summary>
		[System.Security.SecuritySafeCritical]
		protected override void gjxff(kfisz.wihor handle, object value)
		{
			if (value is DiffieHellmanParameters)
			{
				// The parameters go into the handle's "DHParameters" property before a key is
				// generated on it, so both false flags build the parameter-only form of the blob.
				byte[] param = rzthv.pbfzp((DiffieHellmanParameters)value, false, false);
				kfisz.lpnbs(kfisz.BCryptSetProperty(handle, "DHParameters", param, param.Length, 0u));
			}
		}

		// Obtains the derived value.
		// @camePublicKey The peer's public key.
		// @returns The derived value.
		protected override byte[] lipan(byte[] camePublicKey)
		{
			// The peer's value replaces Y in this key's own public parameters, giving a public
			// blob that shares this key's group.
			var parameters = rzthv.uotbq(upucr());
			parameters.Y = camePublicKey;
			return rzthv.pbfzp(parameters, false, true);
		}
	}

	[System.Security.SecuritySafeCritical]
	internal class nejoh : prjfg
	{
		// Determines whether the signature created by this instance can be verified with the specified derivation.
		// @param derivationInfo Details about the derivation.
		/// <returns>true if it can be verified, false if not.</returns>
		public override bool boqqh(beyft derivationInfo)
		{
			if (derivationInfo.gwreh != mwxye.hbdci)
			{
				return false;
			}
			Rebex.Security.Certificates.SignatureHashAlgorithm hashAlgorithm = derivationInfo.qrexf;
			// With MD5, SHA-1 or MD4 hashes the key must be at most 2048 bits; SHA-256, SHA-384
			// and SHA-512 accept any size, and every other hash is refused.
			if (hashAlgorithm == Rebex.Security.Certificates.SignatureHashAlgorithm.MD5 || hashAlgorithm == Rebex.Security.Certificates.SignatureHashAlgorithm.SHA1 || hashAlgorithm == Rebex.Security.Certificates.SignatureHashAlgorithm.MD4)
			{
				return this.KeySize <= 2048;
			}
			if (hashAlgorithm != Rebex.Security.Certificates.SignatureHashAlgorithm.SHA256 && hashAlgorithm != Rebex.Security.Certificates.SignatureHashAlgorithm.SHA384 && hashAlgorithm != Rebex.Security.Certificates.SignatureHashAlgorithm.SHA512)
			{
				return false;
			}
			return true;
		}

		public nejoh(yprzc obfuscationProvider) : base(obfuscationProvider)
		{
		}
	}

	// Elliptic-curve key exchange.
	[System.Security.SecuritySafeCritical]
	internal class oiwur : wsqnd, vwlhi, krydw, sfjee
	{
		public oiwur(yprzc obfuscationProvider) : base(obfuscationProvider)
		{
		}

		public override bool boqqh(beyft derivationInfo)
		{
			return false;
		}

		public virtual KeyMaterialDeriver yvzxq(byte[] otherPartyPublicKey)
		{
			twixp();
			return sjhiy(otherPartyPublicKey);
		}

		public byte[] ocfih(byte[] otherPartyPublicKey)
		{
			twixp();
			return ofvah(otherPartyPublicKey);
		}

		protected override byte[] lipan(byte[] camePublicKey)
		{
			xgmua curve = wrbws.blnfd(izodv.jodvw.akpxv);
			// The X25519 case is picked by exact comparison with the name "ecdh-sha2-curve25519"
			// and is passed on as a flag.
			bool isCurve25519 = izodv.jodvw.fxmae == "ecdh-sha2-curve25519";

			ikgbo keyData = izodv.hqsse.negeq;
			return wrbws.crccm(camePublicKey, curve, keyData.oxjvu, isCurve25519);
		}
	}

	[System.Security.SecuritySafeCritical]
	internal class ldxtx : wsqnd, qhwtt, sfjee
	{
		public ldxtx(yprzc obfuscationProvider) : base(obfuscationProvider)
		{
		}

		// Determines whether the signature created by this instance can be verified with the specified derivation.
		// @param derivationInfo Details about the derivation.
		// @returns true if it can be verified, false if not.
		public override bool boqqh(beyft derivationInfo)
		{
			this.twixp();
			// twixp runs before the answer is computed, and MD5SHA1 is refused even when the
			// derivation type matches.
			return derivationInfo.gwreh == mwxye.hbdci && derivationInfo.qrexf != Rebex.Security.Certificates.SignatureHashAlgorithm.MD5SHA1;
		}

		public virtual byte[] ldzlz(byte[] hashdigest, beyft derivationInfo)
		{
			twixp();
			return jznhh(hashdigest, derivationInfo);
		}

		public virtual bool vxril(byte[] signature, byte[] hashdigest, beyft derivationInfo)
		{
			twixp();
			return odtds(signature, hashdigest, derivationInfo);
		}
	}

	internal static class scddz
	{
		/// <summary>Returns all permitted key sizes.</summary>
		/// <param name="keySizes">
		/// The <see cref="T:System.Security.Cryptography.KeySizes" /> instance to retrieve permitted sizes from.
		/// </param>
		/// <returns>The list of permitted key sizes, ordered by size.</returns>
		public static IEnumerable<int> ktldl(this System.Security.Cryptography.KeySizes keySizes)
		{
			if (keySizes == null)
			{
				throw new ArgumentNullException("keySizes");
			}
			// Yields MinSize, then steps by SkipSize up to and including MaxSize; for Min 512, Max
			// 1024, Skip 256 that is 512, 768, 1024. With a SkipSize of zero and MaxSize above
			// MinSize the loop never ends.
			for (int size = keySizes.MinSize; size <= keySizes.MaxSize; size += keySizes.SkipSize)
			{
				yield return size;
			}
		}

		/// <summary>
		/// Returns all permitted key sizes.
		/// </summary>
		/// <param name="keySizesCollection">
		/// A collection of <see cref="T:System.Security.Cryptography.KeySizes"/> objects to retrieve permitted sizes from.
		/// </param>
		/// <returns>The list of permitted key sizes.</returns>
		public static IEnumerable<int> gbwwc(this IEnumerable<System.Security.Cryptography.KeySizes> keySizesCollection)
		{
			if (keySizesCollection == null)
			{
				throw new ArgumentNullException("keySizesCollection");
			}
			// Sizes are listed set by set in collection order, so the result is not sorted across
			// sets and may contain duplicates.
			return from sizes in keySizesCollection from key in sizes.ktldl() select key;
		}
	}

	/// <summary>
	/// Holds a value in unmanaged memory and describes it with the native buffer structure.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal sealed class fhhpx : IDisposable, IEquatable<fhhpx>
	{
		// The native buffer structure.
		private kfisz.zlpmr nativeBuffer;

		// Determines that the buffer was already created.
		private bool created;

		// Determines that the buffer has been disposed.
		private bool disposed;

		// The unmanaged memory.
		private kfisz.clclg memory;
		/// <summary>
		/// Byte length of the unmanaged block, which for strings includes the terminator.
		/// </summary>
		private int length;
		// The buffer type.
		private readonly kfisz.kznuw type;

		// The managed value.
		private readonly object value;

		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <param name="type">The type of the buffer.</param>
		/// <param name="value">The managed value.</param>
		public fhhpx(kfisz.kznuw type, object value)
		{
			this.type = type;
			this.value = value;
			this.created = false;
			this.memory = null;
			this.length = 0;
			this.disposed = false;
		}

		/// <summary>
		/// Gets the type of the buffer.
		/// </summary>
		public kfisz.kznuw lucuo
		{
			get
			{
				this.ThrowIfDisposed();
				return this.type;
			}
		}

		public object nvqpk
		{
			get
			{
				ThrowIfDisposed();
				return value;
			}
		}

		/// <summary>
		/// Determines whether the specified instance is equal to the current instance.
		/// </summary>
		/// <param name="other">The instance to compare with the current instance.</param>
		/// <returns>true if the instances are equal; otherwise, false.</returns>
		public bool Equals(fhhpx other)
		{
			if (other == null)
			{
				return false;
			}
			// Equality is identity: two instances holding equal values still compare unequal,
			// matching the base hash code.
			return object.ReferenceEquals(this, other);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return object.ReferenceEquals(this, obj);
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>A hash code for the current System.Object.</returns>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Converts the instance to the native buffer structure.
		/// </summary>
		/// <returns>The native buffer structure.</returns>
		internal kfisz.zlpmr obrcm()
		{
			this.ThrowIfDisposed();
			// The native memory is built once; later calls return the same structure and pointer
			// without allocating again.
			if (this.created)
			{
				return nativeBuffer;
			}
			nativeBuffer.idfdn = this.lucuo;
			switch (this.lucuo)
			{
				case kfisz.kznuw.brvci:
					// This buffer type is rejected outright, the same as any unknown type in the
					// default branch.
					throw new ArgumentOutOfRangeException();
				case kfisz.kznuw.sdvah:
				case kfisz.kznuw.oxfme:
					this.SetString(this.nvqpk.ToString());
					break;
				case kfisz.kznuw.itzmk:
				case kfisz.kznuw.kpnnt:
				case kfisz.kznuw.fhdkt:
				case kfisz.kznuw.cdajt:
				case kfisz.kznuw.cvydn:
					// The "as" cast yields null for a non-byte value, and SetBytes then fails on
					// null.Length.
					byte[] data = this.nvqpk as byte[];
					this.SetBytes(data);
					break;
				case kfisz.kznuw.dtvge:
					// The unboxing cast throws if the stored value is not exactly an int.
					this.SetInt((int)this.nvqpk);
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}

			nativeBuffer.aisrl = this.memory.DangerousGetHandle();
			nativeBuffer.fzhdh = this.length;
			this.created = true;
			return nativeBuffer;
		}

		private void ThrowIfDisposed()
		{
			if (this.disposed)
			{
				throw new ObjectDisposedException(typeof(fhhpx).FullName);
			}
		}

		private void SetInt(int number)
		{
			// Uses the machine's byte order, so the value 1 on a little-endian machine becomes 01
			// 00 00 00.
			this.SetBytes(BitConverter.GetBytes(number));
		}

		private void SetBytes(byte[] bytes)
		{
			this.memory = new kfisz.clclg(Marshal.AllocHGlobal(bytes.Length));
			Marshal.Copy(bytes, 0, this.memory.DangerousGetHandle(), bytes.Length);
			this.length = bytes.Length;
		}

		private void SetString(string str)
		{
			this.memory = new kfisz.clclg(bzzmf.jwwiv(str));
			// UTF-16 bytes plus two for the terminating null character; "ab" gives 4 + 2 = 6.
			this.length = Encoding.Unicode.GetByteCount(str) + 2;
		}

		/// <summary>
		/// Converts the instance to the native buffer structure.
		/// </summary>
		/// <param name="managedBuffer">The managed buffer.</param>
		/// <returns>The native buffer structure.</returns>
		public static implicit operator kfisz.zlpmr(fhhpx managedBuffer)
		{
			return managedBuffer.obrcm();
		}

		#region Disposing
		[System.Security.SecuritySafeCritical]
		public void Dispose()
		{
			if (this.disposed)
			{
				return;
			}

			// Memory exists only after obrcm has run, so an instance never converted has nothing
			// to free.
			if (this.created)
			{
				this.memory.Dispose();
			}
			this.disposed = true;
		}
		#endregion
	}

	/// <summary>
	/// Lays out a set of buffers in unmanaged memory and describes them with the native descriptor structure.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal sealed class prrhf : IDisposable
	{
		// The null descriptor.
		private static kfisz.khtab emptyDescriptor = new kfisz.khtab() {izars = 0, fntai = IntPtr.Zero};

		// Determines that the descriptor has been already created.
		private bool created;

		// The native descriptor.
		private kfisz.khtab descriptor;

		// The managed buffers collection.
		[twiit]
		private twqcv<fhhpx> buffers;

		// The unmanaged memory holding the buffer structures.
		private kfisz.clclg memory;

		// Determines that the descriptor has been disposed.
		private bool disposed;

		// Creates a new instance.
		public prrhf(twqcv<fhhpx> buffers)
		{
			// An empty handle is rejected here; the parameterless constructor passes nmkwy, so
			// whether it is accepted depends on that value's uvgli.
			if (buffers.uvgli)
			{
				throw new ArgumentNullException("buffers");
			}
			this.buffers = buffers;
			this.disposed = false;
		}

		// Creates a new instance.
		public prrhf() : this(twqcv<fhhpx>.nmkwy)
		{
		}

		// Gets the null descriptor.
		public static kfisz.khtab kkyws
		{
			get
			{
				return prrhf.emptyDescriptor;
			}
		}

		/// <summary>
		/// Converts the instance to the native descriptor structure.
		/// </summary>
		/// <returns>The native descriptor structure.</returns>
		public kfisz.khtab zoxcr()
		{
			if (this.disposed)
			{
				throw new ObjectDisposedException(typeof(fhhpx).FullName);
			}
			if (this.created)
			{
				return this.descriptor;
			}
			this.descriptor.flfbx = 0;
			twqcv<fhhpx> bufs = this.buffers.xkhth;
			int length = bufs.vczol;
			// With no buffers the shared null descriptor is returned and nothing is allocated, so
			// memory stays null; Dispose checks for that.
			if (length == 0)
			{
				this.created = true;
				return prrhf.kkyws;
			}
			this.descriptor.izars = length;
			int size = Marshal.SizeOf<kfisz.zlpmr>();
			// One contiguous block holds the buffer structures back to back, each size bytes
			// apart, in enumeration order.
			this.memory = new kfisz.clclg(Marshal.AllocHGlobal(size * length));
			IntPtr pntr = this.memory.DangerousGetHandle();
			this.descriptor.fntai = pntr;
			IntPtr raw = pntr;
			bufs = this.buffers.xkhth;
			using (twqcv<fhhpx>.czoeb enumerator = bufs.innkr())
			{
				while (enumerator.MoveNext())
				{
					var buf = enumerator.Current;
					// The implicit conversion runs obrcm on each buffer, allocating its unmanaged
					// value before its structure is copied.
					Marshal.StructureToPtr<kfisz.zlpmr>(buf, raw, false);
					raw = new IntPtr(raw.ToInt64() + size);
				}
			}
			this.created = true;
			return this.descriptor;
		}

		#region Disposing
		[System.Security.SecuritySafeCritical]
		public void Dispose()
		{
			if (this.disposed)
			{
				return;
			}

			// Disposes the buffer instances.
			if (this.created)
			{
				// This descriptor owns the buffers once created: disposing it disposes every
				// buffer as well. Before creation the buffers are left to the caller.
				using (var enumerator = buffers.xkhth.innkr())
				{
					while (enumerator.MoveNext())
					{
						enumerator.Current.Dispose();
					}
				}
				if (this.memory != null)
				{
					this.memory.Dispose();
				}
			}
			this.disposed = true;
		}
		#endregion
	}

	/// <summary>
	/// Represents the algorithm name and the parameters.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal sealed class woqyb : IDisposable
	{
		private readonly HashingAlgorithmId algorithm;

		// The algorithm parameter buffer.
		private readonly byte[] parameters;

		private readonly Func<kfisz.pphno> infoFactory;

		private readonly Func<IntPtr> pointerFactory;

		private bool disposed;
		private kfisz.clclg nameMemory;
		private kfisz.clclg parameterMemory;
		private kfisz.clclg infoMemory;

		public woqyb(HashingAlgorithmId algorithm, byte[] parameters)
		{
			this.algorithm = algorithm;
			// A null parameter array becomes an empty one, so the length read later is zero, never
			// a null dereference.
			this.parameters = parameters ?? new byte[0];
			this.infoFactory = new Func<kfisz.pphno>(this.CreateInfo);
			// xhfpx wraps the factory; the rest of the class relies on repeated calls giving the
			// same structure instead of allocating name and parameter memory again.
			this.infoFactory = mmmph.xhfpx<kfisz.pphno>(this.infoFactory);
			this.pointerFactory = new Func<IntPtr>(this.AllocateInfo);
			this.pointerFactory = mmmph.xhfpx<IntPtr>(this.pointerFactory);
			this.disposed = false;
		}

		private IntPtr AllocateInfo()
		{
			kfisz.pphno param = this.infoFactory.Invoke();
			// The info structure is copied into memory owned by this instance, and that pointer
			// stays valid until Dispose.
			this.infoMemory = new kfisz.clclg(Marshal.AllocHGlobal(Marshal.SizeOf<kfisz.pphno>(param)));
			Marshal.StructureToPtr<kfisz.pphno>(param, this.infoMemory.DangerousGetHandle(), false);
			return this.infoMemory.DangerousGetHandle();
		}

		/// <param name="algorithm">The algorithm name.</param>
		public woqyb(HashingAlgorithmId algorithm) : this(algorithm, new byte[0])
		{
		}

		public HashingAlgorithmId tnyak
		{
			get
			{
				this.ThrowIfDisposed();
				return this.algorithm;
			}
		}

		public byte[] usmww
		{
			get
			{
				this.ThrowIfDisposed();
				return this.parameters;
			}
		}

		#region Disposing
		[System.Security.SecuritySafeCritical]
		public void Dispose()
		{
			if (this.disposed)
			{
				return;
			}

			if (this.nameMemory != null)
			{
				this.nameMemory.Dispose();
			}
			if (this.parameterMemory != null)
			{
				this.parameterMemory.Dispose();
			}
			if (this.infoMemory != null)
			{
				this.infoMemory.Dispose();
			}

			this.disposed = true;
		}
		#endregion

		public kfisz.pphno ptnlr()
		{
			this.ThrowIfDisposed();
			return this.infoFactory.Invoke();
		}

		public static implicit operator kfisz.pphno(woqyb managedInfo)
		{
			if (managedInfo == null)
			{
				throw new ArgumentNullException("managedInfo");
			}
			return managedInfo.ptnlr();
		}

		public static implicit operator IntPtr(woqyb managedInfo)
		{
			if (managedInfo == null)
			{
				throw new ArgumentNullException("managedInfo");
			}
			return managedInfo.hcvsn();
		}

		public static implicit operator kfisz.clclg(woqyb managedInfo)
		{
			if (managedInfo == null)
			{
				throw new ArgumentNullException("managedInfo");
			}
			// Called only so that infoMemory has been allocated before it is returned; the handle
			// stays owned by this instance, so disposing it here would free it twice.
			managedInfo.hcvsn();
			return managedInfo.infoMemory;
		}

		public IntPtr hcvsn()
		{
			ThrowIfDisposed();
			return pointerFactory.Invoke();
		}

		private kfisz.pphno CreateInfo()
		{
			this.AllocateName();
			this.AllocateParameters();
			// Name and parameter memory must be allocated before their handles are read into the
			// structure; reordering would read null handles.
			return new kfisz.pphno() {fouuo = this.nameMemory.DangerousGetHandle(), yafel = this.parameterMemory.DangerousGetHandle(), vctbb = this.usmww.Length};
		}

		private void ThrowIfDisposed()
		{
			if (this.disposed)
			{
				throw new ObjectDisposedException(this.GetType().FullName);
			}
		}

		private void AllocateName()
		{
			this.nameMemory = new kfisz.clclg(bzzmf.jwwiv(this.tnyak.ToString()));
		}

		private void AllocateParameters()
		{
			if (this.usmww.Length == 0)
			{
				// Empty parameters are passed to native code as a null pointer with length zero
				// instead of an allocation.
				this.parameterMemory = new kfisz.clclg(IntPtr.Zero);
				return;
			}
			this.parameterMemory = new kfisz.clclg(Marshal.AllocHGlobal(this.usmww.Length));
			Marshal.Copy(this.usmww, 0, this.parameterMemory.DangerousGetHandle(), this.usmww.Length);
		}
	}

	/// <summary>
	/// Holds a signature algorithm name in unmanaged memory and describes it with the native info structure.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal class pfzhh : IDisposable
	{
		private readonly SignatureHashAlgorithm algorithm;
		private readonly Func<kfisz.tjqya> infoFactory;
		private readonly Func<IntPtr> pointerFactory;
		private bool disposed;
		private kfisz.clclg nameMemory;
		private kfisz.clclg infoMemory;

		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <param name="algorithm">The algorithm name.</param>
		public pfzhh(SignatureHashAlgorithm algorithm)
		{
			this.algorithm = algorithm;
			this.infoFactory = new Func<kfisz.tjqya>(this.CreateInfo);
			this.infoFactory = mmmph.xhfpx<kfisz.tjqya>(this.infoFactory);
			this.pointerFactory = new Func<IntPtr>(this.AllocateInfo);
			this.pointerFactory = mmmph.xhfpx<IntPtr>(this.pointerFactory);
			this.disposed = false;
		}

		/// <summary>
		/// Gets the algorithm name.
		/// </summary>
		public SignatureHashAlgorithm dngbi
		{
			get
			{
				this.ThrowIfDisposed();
				return this.algorithm;
			}
		}

		#region Disposing
		[System.Security.SecuritySafeCritical]
		public void Dispose()
		{
			if (this.disposed)
			{
				return;
			}

			if (this.nameMemory != null)
			{
				this.nameMemory.Dispose();
			}
			if (this.infoMemory != null)
			{
				this.infoMemory.Dispose();
			}

			this.disposed = true;
		}
		#endregion

		public kfisz.tjqya fcmsz()
		{
			this.ThrowIfDisposed();
			return this.infoFactory.Invoke();
		}

		public static implicit operator kfisz.tjqya(pfzhh managedInfo)
		{
			if (managedInfo == null)
			{
				throw new ArgumentNullException("managedInfo");
			}
			return managedInfo.fcmsz();
		}

		public static implicit operator IntPtr(pfzhh managedInfo)
		{
			if (managedInfo == null)
			{
				throw new ArgumentNullException("managedInfo");
			}
			return managedInfo.ofkmh();
		}

		public static implicit operator kfisz.clclg(pfzhh managedInfo)
		{
			if (managedInfo == null)
			{
				throw new ArgumentNullException("managedInfo");
			}
			// Forces the info block to be allocated so the returned handle is never null;
			// ownership stays with this instance.
			managedInfo.ofkmh();
			return managedInfo.infoMemory;
		}

		public IntPtr ofkmh()
		{
			this.ThrowIfDisposed();
			return this.pointerFactory.Invoke();
		}

		private kfisz.tjqya CreateInfo()
		{
			this.AllocateName();
			// The algorithm name is the enum member's name as text, stored as a null-terminated
			// string in unmanaged memory.
			return new kfisz.tjqya {eflxq = this.nameMemory.DangerousGetHandle()};
		}

		private void ThrowIfDisposed()
		{
			if (this.disposed)
			{
				throw new ObjectDisposedException(this.GetType().FullName);
			}
		}

		private void AllocateName()
		{
			this.nameMemory = new kfisz.clclg(bzzmf.jwwiv(this.dngbi.ToString()));
		}

		private IntPtr AllocateInfo()
		{
			kfisz.tjqya param = this.infoFactory.Invoke();
			this.infoMemory = new kfisz.clclg(Marshal.AllocHGlobal(Marshal.SizeOf<kfisz.tjqya>(param)));
			Marshal.StructureToPtr<kfisz.tjqya>(param, this.infoMemory.DangerousGetHandle(), false);
			return this.infoMemory.DangerousGetHandle();
		}
	}

	/// <summary>
	/// Holds a signature algorithm name and a length in unmanaged memory and describes them with the native info structure.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal class xvoha : IDisposable
	{
		// The name of the signature algorithm.
		private readonly SignatureHashAlgorithm algorithm;

		private readonly int length;

		private readonly Func<kfisz.ubgaz> infoFactory;

		private readonly Func<IntPtr> pointerFactory;

		private bool disposed;
		private kfisz.clclg nameMemory;
		private kfisz.clclg infoMemory;
		public xvoha(SignatureHashAlgorithm algorithm, int length)
		{
			this.algorithm = algorithm;
			this.length = length;
			this.infoFactory = new Func<kfisz.ubgaz>(this.CreateInfo);
			this.infoFactory = mmmph.xhfpx<kfisz.ubgaz>(this.infoFactory);
			this.pointerFactory = new Func<IntPtr>(this.AllocateInfo);
			this.pointerFactory = mmmph.xhfpx<IntPtr>(this.pointerFactory);
			disposed = false;
		}

		/// <summary>
		/// Gets the name of the signature algorithm.
		/// </summary>
		public SignatureHashAlgorithm wwnic
		{
			get
			{
				this.ThrowIfDisposed();
				return this.algorithm;
			}
		}

		public int rmmrn
		{
			get
			{
				return this.length;
			}
		}

		#region Disposing
		[System.Security.SecuritySafeCritical]
		public void Dispose()
		{
			if (this.disposed)
			{
				return;
			}

			if (this.nameMemory != null)
			{
				this.nameMemory.Dispose();
			}
			if (this.infoMemory != null)
			{
				this.infoMemory.Dispose();
			}

			disposed = true;
		}
		#endregion

		public kfisz.ubgaz sunlf()
		{
			this.ThrowIfDisposed();
			return this.infoFactory.Invoke();
		}

		public static implicit operator kfisz.ubgaz(xvoha managedInfo)
		{
			if (managedInfo == null)
			{
				throw new ArgumentNullException("managedInfo");
			}
			return managedInfo.sunlf();
		}

		public static implicit operator IntPtr(xvoha managedInfo)
		{
			if (managedInfo == null)
			{
				throw new ArgumentNullException("managedInfo");
			}
			return managedInfo.vurnz();
		}

		public static implicit operator kfisz.clclg(xvoha managedInfo)
		{
			if (managedInfo == null)
			{
				throw new ArgumentNullException("managedInfo");
			}
			// Forces allocation before infoMemory is returned; the handle still belongs to this
			// instance.
			managedInfo.vurnz();
			return managedInfo.infoMemory;
		}

		public IntPtr vurnz()
		{
			this.ThrowIfDisposed();
			return this.pointerFactory.Invoke();
		}

		private kfisz.ubgaz CreateInfo()
		{
			this.AllocateName();
			// The length is stored next to the name pointer unchanged; no range check is applied.
			return new kfisz.ubgaz {khkah = this.nameMemory.DangerousGetHandle(), zjtba = this.rmmrn};
		}

		private void ThrowIfDisposed()
		{
			if (this.disposed)
			{
				throw new ObjectDisposedException(this.GetType().FullName);
			}
		}

		private void AllocateName()
		{
			this.nameMemory = new kfisz.clclg(bzzmf.jwwiv(this.wwnic.ToString()));
		}

		private IntPtr AllocateInfo()
		{
			kfisz.ubgaz param = this.infoFactory.Invoke();
			this.infoMemory = new kfisz.clclg(Marshal.AllocHGlobal(Marshal.SizeOf<kfisz.ubgaz>(param)));
			Marshal.StructureToPtr<kfisz.ubgaz>(param, this.infoMemory.DangerousGetHandle(), false);
			return this.infoMemory.DangerousGetHandle();
		}
	}

	[System.Security.SecuritySafeCritical]
	internal class pyqhj : prjfg, cehrk
	{
		public pyqhj(yprzc obfuscationProvider) : base(obfuscationProvider)
		{
		}

		// Determines whether the signature created by this instance can be verified with the specified derivation.
		// @param derivationInfo Details about the derivation.
		// @returns true if it can be verified, false if not.
		public override bool boqqh(beyft derivationInfo)
		{
			mwxye derivationType = derivationInfo.gwreh;
			// The pnqjf derivation type is accepted as is; tihes is accepted only when its two
			// hash algorithms are equal; every other type is refused. MD5SHA1 is refused in all
			// cases.
			if (derivationType != mwxye.pnqjf)
			{
				if (derivationType != mwxye.tihes)
				{
					return false;
				}
				if (derivationInfo.qrexf != derivationInfo.rqyjp)
				{
					return false;
				}
			}
			return derivationInfo.qrexf != Rebex.Security.Certificates.SignatureHashAlgorithm.MD5SHA1;
		}

		// Determines whether the signature created by this instance can be verified with the specified signature.
		// @param signatureInfo Details about the signature.
		/// <returns>true if it can be verified, false if not.</returns>
		public override bool fmoiv(kicip signatureInfo)
		{
			// Verification is possible only when the two algorithms named in the signature info
			// agree.
			return signatureInfo.abhin == signatureInfo.gkggc;
		}

		public virtual byte[] jyncy(byte[] data, kicip signatureInfo)
		{
			twixp();
			return abiin(data, signatureInfo);
		}

		public virtual byte[] wvizg(byte[] data, kicip signatureInfo)
		{
			twixp();
			return lokeq(data, signatureInfo);
		}
	}

	[System.Security.SecuritySafeCritical]
	internal abstract class prjfg : wsqnd, qhwtt, sfjee
	{
		protected prjfg(yprzc obfuscationProvider) : base(obfuscationProvider)
		{
		}

		public virtual byte[] ldzlz(byte[] hashdigest, beyft derivationInfo)
		{
			twixp();
			return jznhh(hashdigest, derivationInfo);
		}

		public virtual bool vxril(byte[] signature, byte[] hashdigest, beyft derivationInfo)
		{
			twixp();
			return odtds(signature, hashdigest, derivationInfo);
		}
	}
}
