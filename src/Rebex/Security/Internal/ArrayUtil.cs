namespace Rebex.Security.Internal
{
	/// <summary>
	/// Helpers for byte arrays.
	/// </summary>
	internal static class ArrayUtil
	{
		/// <summary>
		/// Returns whether two arrays hold the same bytes; a null array equals only another null.
		/// </summary>
		public static bool AreEqual(byte[] first, byte[] second)
		{
			if (first == null || second == null)
				return first == second;

			if (first.Length != second.Length)
				return false;

			for (int i = 0; i < first.Length; i++)
			{
				if (first[i] != second[i])
					return false;
			}

			return true;
		}
	}
}
