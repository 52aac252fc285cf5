using System;
using System.Diagnostics;

namespace galnovex
{
	/// <summary>
	/// A two-case value: either a left value (usually an error) or a right value.
	/// </summary>
	[DebuggerStepThrough]
	internal readonly struct ofrid<TL, TR>
	{
		private readonly TL m_left;
		private readonly TR m_right;
		private readonly bool m_isRight;

		public ofrid(TR right)
		{
			m_left = default(TL);
			m_right = right;
			m_isRight = true;
		}

		public ofrid(TL left)
		{
			m_left = left;
			m_right = default(TR);
			m_isRight = false;
		}

		/// <summary>The right value; valid only when the value is in the right case.</summary>
		public TR syxxx
		{
			get
			{
				if (!m_isRight)
					throw new InvalidOperationException("The value holds no right case.");
				return m_right;
			}
		}

		/// <summary>Calls left for a left value and right for a right value, and returns its answer.</summary>
		public TX yuqzd<TX>(Func<TL, TX> left, Func<TR, TX> right)
		{
			return m_isRight ? right(m_right) : left(m_left);
		}

		public override string ToString()
		{
			return m_isRight ? "Right(" + m_right + ")" : "Left(" + m_left + ")";
		}

		public static implicit operator ofrid<TL, TR>(TL left)
		{
			return new ofrid<TL, TR>(left);
		}

		public static implicit operator ofrid<TL, TR>(TR right)
		{
			return new ofrid<TL, TR>(right);
		}
	}
}
