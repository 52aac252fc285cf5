/*
 * Describes one path convention (its separators, volume separator, invalid characters and case and
 * space options) and applies it to strings without touching the disk. All settings are fixed in
 * the constructor. HasInvalidChars and IsAbsolute feed GetFullPath, which checks both inputs and
 * takes a root prefix from whichever is absolute. It then splits the rest on both separators,
 * processes empty, "." and ".." segments, and joins the result with the primary separator.
 */
namespace galnovex
{
	using System;

	/// <summary>
	/// Class with helper methods for working with paths.
	/// </summary>
	/// <remarks>
	/// This class represents file system paths. Methods of this class do not access any directories
	/// on file system. They just perform character replacing, appending etc.
	/// </remarks>
	internal class PathFormat
	{
		private readonly char[] invalidChars;

		private readonly char[] separators;

		private char directorySeparator;

		private char altDirectorySeparator;

		private char volumeSeparator;

		private bool ignoreCase;

		private bool ignoreTrailingSpaces;

		private bool absolutePathsOnly;
		public PathFormat(char primarySeparator, char alternativeSeparator, char deviceSeparator, bool caseInsensitive, bool trailingSpacesIgnored,
			char[] invalidPathChars, bool absoluteOnly)
		{
			DirectorySeparator = primarySeparator;
			AltDirectorySeparator = alternativeSeparator;
			VolumeSeparator = deviceSeparator;
			IgnoreCase = caseInsensitive;
			IgnoreTrailingSpaces = trailingSpacesIgnored;
			AbsolutePathsOnly = absoluteOnly;
			invalidChars = invalidPathChars;
			// Built from the properties only after they are set; this pair is what GetFileName and
			// GetFullPath search and split on.
			separators = new char[] { DirectorySeparator, AltDirectorySeparator };
		}

		/// <summary>
		/// Gets the primary path separator character.
		/// </summary>
		public char DirectorySeparator
		{
			get => directorySeparator;
			private set => directorySeparator = value;
		}


		/// <summary>
		/// Gets alternative path separator.
		/// </summary>
		public char AltDirectorySeparator
		{
			get => altDirectorySeparator;
			private set => altDirectorySeparator = value;
		}


		/// <summary>
		/// Gets special character used as device/drive separator (volume separator).
		/// </summary>
		public char VolumeSeparator
		{
			get => volumeSeparator;
			private set => volumeSeparator = value;
		}



		/// <summary>
		/// Gets value indicating whether case of path and filenames is ignored by file system.
		/// </summary>
		public bool IgnoreCase
		{
			get => ignoreCase;
			private set => ignoreCase = value;
		}



		/// <summary>
		/// Gets value indicating whether file and directory trailing spaces are ignored by file system.
		/// </summary>
		public bool IgnoreTrailingSpaces
		{
			get => ignoreTrailingSpaces;
			private set => ignoreTrailingSpaces = value;
		}



		/// <summary>
		/// Gets value indicating whether path supports absolute path only (role of local directory is ignored).
		/// </summary>
		public bool AbsolutePathsOnly
		{
			get => absolutePathsOnly;
			private set => absolutePathsOnly = value;
		}

		public char[] GetInvalidPathChars()
		{
			// Returns the constructor's array itself, so changing its contents changes what
			// HasInvalidChars detects.
			return invalidChars;
		}

		/// <summary>
		/// Indicates whether specified path has invalid characters.
		/// </summary>
		/// <param name="path">Path to check.</param>
		/// <returns><strong>true</strong> if path contains invalid characters; <strong>false</strong> otherwise.</returns>
		/// <remarks>Use this method to check whether the path string has invalid characters.</remarks>
		/// <exception cref="System.ArgumentNullException">
		///   <para>
		///    <paramref name="path" /> is <strong>null</strong>.</para>
		/// </exception>
		public bool HasInvalidChars(string path)
		{
			if (path == null)
				throw new ArgumentNullException("path");

			return path.IndexOfAny(invalidChars) >= 0;
		}


		/// <summary>
		/// Indicates whether specified path is absolute or relative.
		/// </summary>
		/// <param name="path">The path to test. The path may be empty.</param>
		/// <returns><strong>true</strong> if path is absolute path, otherwise <strong>false</strong>.</returns>
		/// <remarks>Use this method to check whether <strong>path</strong> starts from root or from local directory.</remarks>
		public bool IsAbsolute(string path)
		{
			if (path == null)
				return false;
			if (path.Length == 0)
				return false;
			// A leading primary or alternative separator marks a rooted path, such as "/a".
			if (path[0] == DirectorySeparator || path[0] == AltDirectorySeparator)
				return true;

			// The volume separator counts anywhere in the string, but only when it differs from
			// both path separators. Example with ':' as volume separator: "C:x" and "x/C:y" are
			// both absolute.
			if (VolumeSeparator != DirectorySeparator && VolumeSeparator != AltDirectorySeparator && path.IndexOf(VolumeSeparator) >= 0)
				return true;
			return false;
		}


		/// <summary>
		/// Returns the filename of the path specified.
		/// </summary>
		/// <param name="path">The path for which to get the filename.</param>
		/// <returns>Filename that 'path' points to or "." if 'path' ends with a separator.</returns>
		public string GetFileName(string path)
		{
			path = path ?? throw new ArgumentNullException("path");
			// Searches both separators. Examples with '/': "a/b.txt" gives "b.txt", "abc" comes
			// back unchanged, and "a/b/" gives "." because nothing follows the last separator.
			int i = path.LastIndexOfAny(separators);
			if (i < 0)
				return path;

			i++;
			if (i == path.Length)
				return ".";

			return path.Substring(i);
		}


		/// <summary>
		/// Returns absolute path relative to a specified point in file system.
		/// </summary>
		/// <param name="path">Base path. Must be absolute path.</param>
		/// <param name="relativePath">The relative path string to analyze. Can be <strong>empty</strong>).</param>
		/// <returns>New path string in canonical form (without <strong>/./</strong> etc.).</returns>
		/// <remarks>
		///   <para>This method is similar to the Combine method except that relative path can be absolute, containing root.
		/// If relativePath is absolute path, it is used instead of the base path. Otherwise, relative path is
		/// appended to the path and returned. Resulting path is returned in canonical form, e.g. <strong>/any/relative/../path</strong>
		/// becomes <strong>/any/path</strong>.</para>
		/// </remarks>
		/// <exception cref="System.ArgumentNullException">
		///   <para>
		///    <paramref name="path" />
		///    is <strong>null</strong>.</para>
		///   <para>-or-</para>
		///   <para>
		///    <paramref name="relativePath" />
		///    is <strong>null</strong>.</para>
		/// </exception>
		/// <exception cref="FileSystemException">
		///		<p>Combination of <paramref name="path" /> and <paramref name="relativePath" /> is not valid path.</p>
		/// </exception>
		public string GetFullPath(string path, string relativePath)
		{
			path = path ?? throw new ArgumentNullException("path");

			relativePath = relativePath ?? throw new ArgumentNullException("relativePath");

			if (HasInvalidChars(path))
				throw new FileSystemException(itybv.pszzw, "Path contains invalid characters.");

			if (HasInvalidChars(relativePath))
				throw new FileSystemException(itybv.pszzw, "Path contains invalid characters.");

			var stringArray = dvpkv.vlhbb<string>(8);

			bool flag;

			// An absolute relativePath replaces the base path. It is moved into path, and
			// relativePath is set to null so it is not split a second time below. Example with
			// '/': "/x/y" splits at index 0 into root item "" and path "x/y"; "C:/x" gives "C:"
			// and "x".
			if (IsAbsolute(relativePath))
			{
				int num = relativePath.IndexOfAny(separators);
				// An input that is absolute only through its volume separator and has no path
				// separator, such as "C:", has no root to split off and is rejected.
				if (num < 0)
					throw new FileSystemException(itybv.pszzw, "Invalid relative path.");

				string item = relativePath.Substring(0, num);
				path = relativePath.Substring(num + 1);
				relativePath = null;
				stringArray.nfvgm(item);

				// flag records that the first entry is a root prefix; the loop below then starts
				// at index 1, so that entry is never examined as a segment.
				flag = true;
			}
			else if (IsAbsolute(path))
			{
				int num = path.IndexOfAny(separators);
				if (num < 0)
					throw new FileSystemException(itybv.pszzw);

				string item = path.Substring(0, num);
				path = path.Substring(num + 1);
				stringArray.nfvgm(item);

				flag = true;
			}
			else
				flag = false;


			// Splitting yields an empty string for each doubled or trailing separator; for example
			// "a//b/" gives "a", "", "b", "". The loop handles those empty entries.
			if (path.Length > 0)
				stringArray.sgxsh((twqcv<string>)path.Split(separators));

			if (relativePath != null && relativePath.Length > 0)
				stringArray.sgxsh((twqcv<string>)relativePath.Split(separators));

			for (int i = (flag ? 1 : 0); i < stringArray.soasc; i++)
			{
				switch (stringArray[i])
				{
					case "":
					case ".":
						stringArray.zywoh(i);
						i--;
						continue;
					case "..":
						// A ".." with no segment before it (index 0, or index 1 after a root prefix)
						// falls through to zywoh at the end of the loop body, like "" and "."; otherwise
						// it goes to feemc(i - 1, 2) together with the entry before it.
						if (i > (flag ? 1 : 0))
						{
							stringArray.feemc(i - 1, 2);
							i -= 2;
							continue;
						}
						break;
					default:
						continue;
				}
				stringArray.zywoh(i);
				i--;
			}

			// When soasc is 0 the result is an empty string rather than a lone separator.
			if (stringArray.soasc == 0)
				return "";


			// Applies only when a root prefix was taken and soasc is 1.
			if (stringArray.soasc == 1 & flag)
				stringArray.uqnjn(0, "");

			// Segments were split on both separators and are joined with the primary one, so the
			// output uses only DirectorySeparator between segments.
			return string.Join(DirectorySeparator.ToString(), stringArray.azwms());
		}


		/// <summary>
		/// Replaces alternative path separators in path with the primary one.
		/// </summary>
		/// <param name="path">Path that will be converted.</param>
		/// <returns>Path 'path' with all alternative path separators replaced with standard ones.</returns>
		public string NormalizeSeparators(string path)
		{
			// When both separators are the same character the path is returned as given. Example
			// with '\' primary and '/' alternative: "a/b" becomes "a\b".
			if (AltDirectorySeparator != DirectorySeparator)
				path = path.Replace(AltDirectorySeparator, DirectorySeparator);

			return path;
		}
	}
}
