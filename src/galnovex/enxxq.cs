using System;
using System.Diagnostics;

namespace galnovex
{
	/// <summary>
	/// A value-or-error result: holds either a value (oxhih) or a handshake error (spvvk).
	/// </summary>
	[DebuggerStepThrough]
	internal readonly struct enxxq<T>
	{
		private readonly T m_value;
		private readonly wahgh m_error;

		public enxxq(T value)
		{
			m_value = value;
			m_error = null;
		}

		public enxxq(wahgh error)
		{
			if (error == null)
				throw new ArgumentNullException("error");
			m_value = default(T);
			m_error = error;
		}

		/// <summary>True when the result holds an error.</summary>
		public bool upylm
		{
			get { return m_error != null; }
		}

		/// <summary>True when the result holds a value.</summary>
		public bool htgty
		{
			get { return m_error == null; }
		}

		/// <summary>The error; valid only when upylm is set.</summary>
		public wahgh spvvk
		{
			get
			{
				if (m_error == null)
					throw new InvalidOperationException("The result holds no error.");
				return m_error;
			}
		}

		/// <summary>The value; valid only when upylm is not set.</summary>
		public T oxhih
		{
			get
			{
				if (m_error != null)
					throw new InvalidOperationException("The result holds an error: " + m_error.tvmav);
				return m_value;
			}
		}

		/// <summary>Calls onError for an error and onValue for a value, and returns its answer.</summary>
		public TR gdwex<TR>(dpcen<wahgh, TR> onError, dpcen<T, TR> onValue)
		{
			return m_error != null ? onError(m_error) : onValue(m_value);
		}

		public override string ToString()
		{
			return m_error != null ? "Error(" + m_error + ")" : "Ok(" + m_value + ")";
		}

		public static implicit operator enxxq<T>(T value)
		{
			return new enxxq<T>(value);
		}

		public static implicit operator enxxq<T>(wahgh error)
		{
			return new enxxq<T>(error);
		}
	}
}
