/*
 * Defines six immutable generic pairs. Each pair holds two values that its constructor sets once
 * and exposes through read-only properties. Every pair compares by value: Equals and GetHashCode
 * use EqualityComparer<T>.Default on both fields, so instances can be used as dictionary keys.
 * Each class seeds its hash with its own constant. Equality also requires the exact same generic
 * type, so pairs of different classes never compare equal.
 */
using System.Runtime.CompilerServices;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;

namespace galnovex
{
	/// <summary>
	/// Pair whose Equals, GetHashCode and ToString set the pattern the five classes below repeat;
	/// only the seed constant and the printed labels change.
	/// </summary>
	internal sealed class pgfga<T0, T1>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T0 serializedCertificateMessage;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T1 storeCertificateMessage;

		public T0 xavmm => serializedCertificateMessage;

		public T1 esfth => storeCertificateMessage;

		[DebuggerHidden]
		public pgfga(T0 serializedCertificateMessage, T1 storeCertificateMessage)
		{
			// Values are stored as given; nulls are accepted and compare equal to other nulls.
			this.serializedCertificateMessage = serializedCertificateMessage;
			this.storeCertificateMessage = storeCertificateMessage;
		}

		[DebuggerHidden]
		public override bool Equals(object value)
		{
			// Reference check first: == on object compares identity, so an instance always equals
			// itself without comparing fields.
			if (this == value)
			{
				return true;
			}

			// A null argument or any other type fails the pattern and yields false, including this
			// class with different type arguments.
			if (!(value is pgfga<T0, T1> other))
			{
				return false;
			}

			// The second field is compared only when the first matches, so an unequal first field
			// short-circuits to false.
			if (EqualityComparer<T0>.Default.Equals(serializedCertificateMessage, other.serializedCertificateMessage))
			{
				return EqualityComparer<T1>.Default.Equals(storeCertificateMessage, other.storeCertificateMessage);
			}

			return false;
		}

		[DebuggerHidden]
		public override int GetHashCode()
		{
			// Computes (seed * -1521134295 + h0) * -1521134295 + h1, where h0 and h1 are the field
			// hashes. A null field contributes 0, since EqualityComparer<T>.Default returns 0 for
			// null. Equal pairs always hash equally because the hash uses the same comparers as
			// Equals.
			return ((unchecked(1043782467 * -1521134295) + EqualityComparer<T0>.Default.GetHashCode(serializedCertificateMessage)) * -1521134295) + EqualityComparer<T1>.Default.GetHashCode(storeCertificateMessage);
		}

		[DebuggerHidden]
		public override string ToString()
		{
			// A null provider formats with the current culture, doubled braces print literal
			// braces, and null fields print as empty text. For example, fields 1 and "a" give {
			// serializedCertificateMessage = 1, storeCertificateMessage = a }.
			return string.Format(null, "{{ serializedCertificateMessage = {0}, storeCertificateMessage = {1} }}", new object[2]
			{
				serializedCertificateMessage?.ToString(),
				storeCertificateMessage?.ToString()
			});
		}
	}

	/// <summary>
	/// Same pair pattern as pgfga, with its own hash seed, so equal field values in the two classes
	/// usually hash differently.
	/// </summary>
	internal sealed class dsjgc<T0, T1>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T0 finishedMessage;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T1 handshakeMessageKeySchedulePair;

		public T0 oeijm => finishedMessage;

		public T1 uqekd => handshakeMessageKeySchedulePair;

		[DebuggerHidden]
		public dsjgc(T0 finishedMessage, T1 handshakeMessageKeySchedulePair)
		{
			this.finishedMessage = finishedMessage;
			this.handshakeMessageKeySchedulePair = handshakeMessageKeySchedulePair;
		}

		[DebuggerHidden]
		public override bool Equals(object value)
		{
			if (this == value)
			{
				return true;
			}

			if (!(value is dsjgc<T0, T1> other))
			{
				return false;
			}

			// Field order matters: swapping the two values gives a pair that is not equal and
			// usually hashes differently.
			if (EqualityComparer<T0>.Default.Equals(finishedMessage, other.finishedMessage))
			{
				return EqualityComparer<T1>.Default.Equals(handshakeMessageKeySchedulePair, other.handshakeMessageKeySchedulePair);
			}

			return false;
		}

		[DebuggerHidden]
		public override int GetHashCode()
		{
			// Seed -503827563 replaces pgfga's; the formula is otherwise identical.
			return ((unchecked(-503827563 * -1521134295) + EqualityComparer<T0>.Default.GetHashCode(finishedMessage)) * -1521134295) + EqualityComparer<T1>.Default.GetHashCode(handshakeMessageKeySchedulePair);
		}

		[DebuggerHidden]
		public override string ToString()
		{
			// Labels are fixed strings, so renaming a field leaves this text unchanged unless the
			// format string is edited too.
			return string.Format(null, "{{ finishedMessage = {0}, handshakeMessageKeySchedulePair = {1} }}", new object[2]
			{
				finishedMessage?.ToString(),
				handshakeMessageKeySchedulePair?.ToString()
			});
		}
	}

	/// <summary>
	/// Same pair pattern, holding two values compared in order; either may be null.
	/// </summary>
	internal sealed class ukkgr<T0, T1>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T0 serializedCertificateVerifyMessage;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T1 savedCertificateVerifyMessage;

		public T0 dfotl => serializedCertificateVerifyMessage;

		public T1 ldfjs => savedCertificateVerifyMessage;

		[DebuggerHidden]
		public ukkgr(T0 serializedCertificateVerifyMessage, T1 savedCertificateVerifyMessage)
		{
			this.serializedCertificateVerifyMessage = serializedCertificateVerifyMessage;
			this.savedCertificateVerifyMessage = savedCertificateVerifyMessage;
		}

		[DebuggerHidden]
		public override bool Equals(object value)
		{
			if (this == value)
			{
				return true;
			}

			if (!(value is ukkgr<T0, T1> other))
			{
				return false;
			}

			if (EqualityComparer<T0>.Default.Equals(serializedCertificateVerifyMessage, other.serializedCertificateVerifyMessage))
			{
				return EqualityComparer<T1>.Default.Equals(savedCertificateVerifyMessage, other.savedCertificateVerifyMessage);
			}

			return false;
		}

		[DebuggerHidden]
		public override int GetHashCode()
		{
			// String hashes can differ between processes, so a hash built from string fields
			// should not be persisted.
			return ((unchecked(1107381753 * -1521134295) + EqualityComparer<T0>.Default.GetHashCode(serializedCertificateVerifyMessage)) * -1521134295) + EqualityComparer<T1>.Default.GetHashCode(savedCertificateVerifyMessage);
		}

		[DebuggerHidden]
		public override string ToString()
		{
			return string.Format(null, "{{ serializedCertificateVerifyMessage = {0}, savedCertificateVerifyMessage = {1} }}", new object[2]
			{
				serializedCertificateVerifyMessage?.ToString(),
				savedCertificateVerifyMessage?.ToString()
			});
		}
	}

	/// <summary>
	/// Same pair pattern, distinguished from the others only by its seed and labels; its values are
	/// read through zrkgs and vibbt.
	/// </summary>
	internal sealed class xfidr<T0, T1>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T0 postHandshakeAuthAllowedResult;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T1 checkNonEmptyContextResult;

		public T0 zrkgs => postHandshakeAuthAllowedResult;

		public T1 vibbt => checkNonEmptyContextResult;

		[DebuggerHidden]
		public xfidr(T0 postHandshakeAuthAllowedResult, T1 checkNonEmptyContextResult)
		{
			this.postHandshakeAuthAllowedResult = postHandshakeAuthAllowedResult;
			this.checkNonEmptyContextResult = checkNonEmptyContextResult;
		}

		[DebuggerHidden]
		public override bool Equals(object value)
		{
			if (this == value)
			{
				return true;
			}

			if (!(value is xfidr<T0, T1> other))
			{
				return false;
			}

			if (EqualityComparer<T0>.Default.Equals(postHandshakeAuthAllowedResult, other.postHandshakeAuthAllowedResult))
			{
				return EqualityComparer<T1>.Default.Equals(checkNonEmptyContextResult, other.checkNonEmptyContextResult);
			}

			return false;
		}

		[DebuggerHidden]
		public override int GetHashCode()
		{
			// With both fields null the result depends only on the seed and the multiplier, so
			// every all-null pair of this type hashes the same.
			return ((unchecked(49456548 * -1521134295) + EqualityComparer<T0>.Default.GetHashCode(postHandshakeAuthAllowedResult)) * -1521134295) + EqualityComparer<T1>.Default.GetHashCode(checkNonEmptyContextResult);
		}

		[DebuggerHidden]
		public override string ToString()
		{
			return string.Format(null, "{{ postHandshakeAuthAllowedResult = {0}, checkNonEmptyContextResult = {1} }}", new object[2]
			{
				postHandshakeAuthAllowedResult?.ToString(),
				checkNonEmptyContextResult?.ToString()
			});
		}
	}

	/// <summary>
	/// Same pair pattern; when its first value is itself a pair, equality and hashing recurse into
	/// that pair's own overrides.
	/// </summary>
	internal sealed class gjemc<T0, T1>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T0 transparentIdentifier;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T1 checkSignatureAlgorithmsResult;

		public T0 hndhf => transparentIdentifier;

		public T1 iazaf => checkSignatureAlgorithmsResult;

		[DebuggerHidden]
		public gjemc(T0 transparentIdentifier, T1 checkSignatureAlgorithmsResult)
		{
			this.transparentIdentifier = transparentIdentifier;
			this.checkSignatureAlgorithmsResult = checkSignatureAlgorithmsResult;
		}

		[DebuggerHidden]
		public override bool Equals(object value)
		{
			if (this == value)
			{
				return true;
			}

			if (!(value is gjemc<T0, T1> other))
			{
				return false;
			}

			if (EqualityComparer<T0>.Default.Equals(transparentIdentifier, other.transparentIdentifier))
			{
				return EqualityComparer<T1>.Default.Equals(checkSignatureAlgorithmsResult, other.checkSignatureAlgorithmsResult);
			}

			return false;
		}

		[DebuggerHidden]
		public override int GetHashCode()
		{
			return ((unchecked(2117598702 * -1521134295) + EqualityComparer<T0>.Default.GetHashCode(transparentIdentifier)) * -1521134295) + EqualityComparer<T1>.Default.GetHashCode(checkSignatureAlgorithmsResult);
		}

		[DebuggerHidden]
		public override string ToString()
		{
			// The first printed label differs from the field name, so the output does not match
			// hndhf or transparentIdentifier.
			return string.Format(null, "{{ <>h__TransparentIdentifier0 = {0}, checkSignatureAlgorithmsResult = {1} }}", new object[2]
			{
				transparentIdentifier?.ToString(),
				checkSignatureAlgorithmsResult?.ToString()
			});
		}
	}

	/// <summary>
	/// Same pair pattern; hashing delegates to T0 and T1, so a mutable field value can change the
	/// hash after the pair is stored as a key.
	/// </summary>
	internal sealed class hjggn<T0, T1>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T0 transparentIdentifier;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T1 storeMessageResult;

		public T0 tqivi => transparentIdentifier;

		public T1 sywun => storeMessageResult;

		[DebuggerHidden]
		public hjggn(T0 transparentIdentifier, T1 storeMessageResult)
		{
			this.transparentIdentifier = transparentIdentifier;
			this.storeMessageResult = storeMessageResult;
		}

		[DebuggerHidden]
		public override bool Equals(object value)
		{
			if (this == value)
			{
				return true;
			}

			if (!(value is hjggn<T0, T1> other))
			{
				return false;
			}

			if (EqualityComparer<T0>.Default.Equals(transparentIdentifier, other.transparentIdentifier))
			{
				return EqualityComparer<T1>.Default.Equals(storeMessageResult, other.storeMessageResult);
			}

			return false;
		}

		[DebuggerHidden]
		public override int GetHashCode()
		{
			return ((unchecked(-1442307503 * -1521134295) + EqualityComparer<T0>.Default.GetHashCode(transparentIdentifier)) * -1521134295) + EqualityComparer<T1>.Default.GetHashCode(storeMessageResult);
		}

		[DebuggerHidden]
		public override string ToString()
		{
			// Nested pairs print recursively: a first value that is a pair appears as its own
			// braced text inside this one.
			return string.Format(null, "{{ <>h__TransparentIdentifier1 = {0}, storeMessageResult = {1} }}", new object[2]
			{
				transparentIdentifier?.ToString(),
				storeMessageResult?.ToString()
			});
		}
	}
}
