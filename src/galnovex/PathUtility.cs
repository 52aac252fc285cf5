using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Rebex.IO.FileSystem;

namespace galnovex {

  /// <summary>
  /// Provides sets of methods for work with virtual paths.
  /// </summary>
  internal static class hgtuh {

    #region Fields

    //---                                                           ---//
    //=== Public constants -------------------------------------------//
    //---                                                           ---//
    /// <summary>
    /// The virtual path '.'.
    /// </summary>
    public const string fwhlr = ".";
    /// <summary>
    /// The virtual path '..'.
    /// </summary>
    public const string wnaaa = "..";
    /// <summary>
    /// The virtual path ':'.
    /// </summary>
    public const string ohzlj = ":";
    /// <summary>
    /// The character '\'. This character is handled as a backslash.
    /// </summary>
    public const char qjapw = '\\';
    /// <summary>
    /// The character ':'. This character is handled as the root mark.
    /// </summary>
    public const char gffvk = ':';
    /// <summary>
    /// The value returned from methods when a file path cannot be determined.
    /// </summary>
    public const string nvwhy = "*______EOF______*";
    /// <summary>
    /// The character '*'. This character is handled as a file name mask.
    /// </summary>
    public const string gfdqx = "*";
    /// <summary>
    /// The regex matching pattern which contains a description of the absolute virtual path. Backslash is prohibited in node names.
    /// </summary>
    public const string lebhg = "^[^\\/\\\\:\\n\\r\\*\\?]+:\\/(?:[^\\/\\\\:\\n\\r\\*\\?]\\/?)*$";
    /// <summary>
    /// The regex matching pattern which contains a description of the absolute virtual path. Backslash is allowed in node names.
    /// </summary>
    public const string qkkcs = "^[^\\/\\\\:\\n\\r\\*\\?]+:\\/(?:[^\\/:\\n\\r\\*\\?]\\/?)*$";
    /// <summary>
    /// The regex matching pattern which contains a description of the relative virtual path. Backslash is prohibited in node names.
    /// </summary>
    public const string qkdua = "^\\/?(?:[^\\/\\\\:\\n\\r\\*\\?]\\/?)*$";
    /// <summary>
    /// The regex matching pattern which contains a description of the relative virtual path. Backslash is allowed in node names.
    /// </summary>
    public const string tewgo = "^\\/?(?:[^\\/:\\n\\r\\*\\?]\\/?)*$";
    //---                                                           ---//
    //=== Private constants ------------------------------------------//
    //---                                                           ---//
    private const string EndAnchor = "$";
    private const string StartAnchor = "^";
    //---                                                           ---//
    //=== Public static readonly fields ------------------------------//
    //---                                                           ---//

    /// <summary>
    /// The characters which separate parts of the virtual path in the slash mode.
    /// </summary>
    public static readonly char[] redwi = new[] {
      '/',
      ':',
      '\\'
    };

    /// <summary>
    /// The characters which separate parts of the virtual path in the backslash mode.
    /// </summary>
    public static readonly char[] migxw = new[] {
      '/',
      ':'
    };

    /// <summary>
    /// Root prefix.
    /// </summary>
    public static readonly string ssazb = vsbil.qxubk("{0}{1}", ':', '/');

    //---                                                           ---//
    //=== Private static readonly fields -----------------------------//
    //---                                                           ---//

    private static readonly string escapedSingleCharMask = Regex.Escape("?");
    private static readonly string escapedAnyCharsMask = Regex.Escape("*");
    private static readonly Regex absolutePathRegex = CreateRegex(lebhg);
    private static readonly Regex relativePathRegex = CreateRegex(qkdua);

    //---                                                           ---//
    //=== Static fields ----------------------------------------------//
    //---                                                           ---//

    private const int NotFoundIndex = -1;
    private const int RootPrefixLength = 2;
    private const int NextIndexOffset = 1;
    private const int SingleCharacterLength = 1;

    private static Regex backslashAbsolutePathRegex;
    private static Regex backslashRelativePathRegex;
    private static Regex currentAbsolutePathRegex;
    private static Regex currentRelativePathRegex;

    private static bool backslashAllowed = false;

    #endregion /Fields

    #region Constructor

    /// <summary>
    /// Starts in the backslash-prohibited mode, so both current patterns match the default of the
    /// backslash switch.
    /// </summary>
    static hgtuh() {
      currentAbsolutePathRegex = absolutePathRegex;
      currentRelativePathRegex = relativePathRegex;
    }

    #endregion /Constructor

    #region Internal properties and methods

    //---                                                           ---//
    //=== Static properties ------------------------------------------//
    //---                                                           ---//

    /// <summary>
    /// Gets and sets the switch which determines if backslashes are allowed in node names of virtual paths.
    /// </summary>
    public static bool bbstv {
      get {
        // The default absolute-path regex instance doubles as the lock object, so readers and
        // writers of the backslash mode serialize on the same monitor.
        lock (absolutePathRegex) {
          return backslashAllowed;
        }
      }

      set {
        lock (absolutePathRegex) {
          if (value) {
            // The backslash-allowed patterns are compiled lazily on the first switch to that mode
            // and then reused by every later switch.
            if (backslashAbsolutePathRegex == null) {
              backslashAbsolutePathRegex = CreateRegex(qkkcs);
              backslashRelativePathRegex = CreateRegex(tewgo);
            }

            // Swapping the current regex references here changes how path checks behave in every
            // caller at once, not only on the calling thread.
            currentAbsolutePathRegex = backslashAbsolutePathRegex;
            currentRelativePathRegex = backslashRelativePathRegex;
          } else {
            currentAbsolutePathRegex = absolutePathRegex;
            currentRelativePathRegex = relativePathRegex;
          }

          // The flag is written last, inside the lock, so a reader taking the same lock sees the
          // flag and the current patterns agree.
          backslashAllowed = value;
        }
      }
    }

    /// <summary>
    /// Gets the characters which separate the parts of the virtual path.
    /// </summary>
    public static char[] inykw {
      get {
        // When backslashes are prohibited in node names, '\' counts as a separator, so name
        // validation rejects it as well.
        if (!bbstv) {
          return redwi;
        }

        return migxw;
      }
    }

    //---                                                           ---//
    //=== Static methods ---------------------------------------------//
    //---                                                           ---//

    /// <summary>
    /// Determines if given path is relative.
    /// </summary>
    /// <param name="path">The path to check.</param>
    /// <returns><c>True</c> if the given path is relative; <c>false</c> otherwise.</returns>
    public static bool faysm(string path) {
      // The current regex field is read without the lock, so a call racing with a mode switch may
      // match against either mode's pattern.
      return currentRelativePathRegex.IsMatch(path);
    }

    /// <summary>
    /// Determines if given path is absolute.
    /// </summary>
    /// <param name="path">The path to check.</param>
    /// <returns><c>True</c> if the given path is absolute; <c>false</c> otherwise.</returns>
    public static bool aqizq(string path) {
      return currentAbsolutePathRegex.IsMatch(path);
    }

    /// <summary>
    /// Breaks the virtual path to a list of names that are separated from each other by the delimiter.
    /// </summary>
    /// <exception cref="ArgumentNullException">absolutePath is <c>null</c>.</exception>
    /// <param name="absolutePath">The absolute virtual path.</param>
    /// <returns>The list of names (path parts).</returns>
    public static IEnumerable<string> ybdbt(string absolutePath) {
      if (absolutePath == null) {
        throw new ArgumentNullException("absolutePath");
      }

      // Appending the trailing delimiter means the split always ends with an empty element, e.g.
      // "root:/a/b" gives "root:", "a", "b", "".
      absolutePath = hkuip(absolutePath);
      var parts = absolutePath.Split('/');
      // Stopping at Length - 1 drops only the trailing empty element, so "root:/a/b" yields
      // "root:", "a" and "b".
      for (var i = 0; i < parts.Length - 1; i++) {
        var part = parts[i];
        yield return part;
      }
    }

    /// <summary>
    /// Breaks the virtual path to a list of names that are separated from each other by the delimiter.
    /// </summary>
    /// <exception cref="ArgumentNullException">absolutePath is <c>null</c>.</exception>
    /// <param name="absolutePath">The absolute virtual path.</param>
    /// <returns>The list of names (path parts).</returns>
    public static twqcv<string> fezgh(string absolutePath) {
      if (absolutePath == null) {
        throw new ArgumentNullException("absolutePath");
      }

      // The null check above throws first, so only the empty string reaches this early return of
      // the empty list.
      if (string.IsNullOrEmpty(absolutePath)) {
        return twqcv<string>.nmkwy;
      }

      // Trailing slashes are stripped before splitting so the result ends with the last name and
      // has no empty element, e.g. "root:/a/b/" gives "root:", "a", "b".
      absolutePath = iwmsg(absolutePath);
      return (twqcv<string>)absolutePath.Split('/');
    }

    ///<summary>
    /// Gets the extension of the specified path which has to be the last element of the path.
    ///</summary>
    ///<param name="path">The specified path.</param>
    ///<returns>The extension of the <paramref name="path"/>; <see cref="string.Empty"/> if there is no extension.</returns>
    public static string jkkoa(yocrm path) {
      return yqzjv((string)path);
    }

    /// <summary>
    /// Removes the root separator.
    /// </summary>
    /// <exception cref="System.ArgumentNullException"> when absolutePath is null.</exception>
    /// <param name="absolutePath"> The absolute defined by root separator path.</param>
    /// <returns> Removes the root separator. </returns>
    public static string bnvch(this string absolutePath) {
      if (absolutePath == null) {
        throw new ArgumentNullException("absolutePath");
      }

      if (absolutePath == string.Empty) {
        return absolutePath;
      }

      // Whether the input ended with '/' is recorded before normalizing, because normalizing
      // always adds one and the result should keep the caller's trailing-slash form.
      var endsWithDelimiter = karmz(absolutePath);
      var normalizedPath = hkuip(absolutePath);
      // The search is case-insensitive, but the root prefix is only ':' followed by '/', so case
      // has no effect on the match.
      var index = normalizedPath.IndexOf(ssazb, StringComparison.OrdinalIgnoreCase);
      if (index == NotFoundIndex) {
        // A path without a root prefix is returned unchanged, in its original non-normalized form.
        return absolutePath;
      }

      // For "root:/a/b" this gives "a/b/", which becomes "a/b" below because the input had no
      // trailing slash.
      var cleanPath = normalizedPath.Substring(index + ssazb.Length);
      if (endsWithDelimiter) {
        return cleanPath;
      }

      return iwmsg(cleanPath);
    }

    ///<summary>
    /// Removes separator at the end.
    ///</summary>
    ///<exception cref="System.ArgumentNullException"> when name is null.</exception>
    ///<param name="name">The virtual path name with separator.</param>
    ///<returns> Removes separator at the end. </returns>
    public static string rfkgj(this string name) {
      if (string.IsNullOrEmpty(name)) {
        throw new ArgumentNullException("name");
      }

      // Only trailing ':' characters are removed, so "root:" becomes "root"; a trailing '/' is
      // left in place.
      return name.TrimEnd(':');
    }

    /// <summary>
    /// Gets the name of the current node living in the current tree level.
    /// </summary>
    /// <exception cref="System.ArgumentNullException"> when absolutePath is null.</exception>
    ///<param name="absolutePath">The absolute virtual path.</param>
    /// <returns> The name of the current node living in the current tree level. </returns>
    public static string fwrmt(this string absolutePath) {
      if (absolutePath == null) {
        throw new ArgumentNullException("absolutePath");
      }

      // A bare root such as "root:/" has no parent, so it is returned as its own parent.
      if (EndsWithRootPrefix(absolutePath)) {
        return absolutePath;
      }

      // The length minus 2 here removes the trailing '/' together with the character before it,
      // e.g. "root:/a/b/" becomes "root:/a/" and not "root:/a/b".
      var trimmedPath = EndsWithDelimiter(absolutePath)
                          ? absolutePath.Substring(0, absolutePath.Length - 2)
                          : absolutePath;
      var index = trimmedPath.LastIndexOf('/');
      if (index == NotFoundIndex) {
        // A string with no '/' at all gives the marker value rather than throwing.
        return nvwhy;
      }

      var parentPath = trimmedPath.Substring(0, index);
      // For "root:/a" the parent prefix is "root:", so a slash is appended to return the root as
      // "root:/".
      if (parentPath[parentPath.Length - 1] == ':') {
        // Root node
        parentPath = hkuip(parentPath);
      }

      return CheckName(parentPath);
    }

    /// <summary>
    /// Gets the name of the current node. Root separator in root node names is skipped.
    /// </summary>
    ///<exception cref="System.ArgumentNullException"> when absolutePath is null.</exception>
    ///<param name="absolutePath">The absolute virtual path.</param>
    /// <returns> The name of the current node. </returns>
    public static string vfvsh(this string absolutePath) {
      if (absolutePath == null) {
        throw new ArgumentNullException("absolutePath");
      }

      // The last character is read before any length check, so an empty string throws here; only
      // one trailing '/' is trimmed.
      var trimmedPath = absolutePath[absolutePath.Length - 1] == '/'
                          ? absolutePath.Substring(0, absolutePath.Length - 1)
                          : absolutePath;
      var index = trimmedPath.LastIndexOf('/');
      if (index == NotFoundIndex) {
        return nvwhy;
      }

      // For "root:/a/b.txt" this returns "b.txt"; an empty or root-marked result becomes the
      // marker value.
      return CheckName(trimmedPath.Substring(index + 1));
    }

    /// <summary>
    /// Gets the provider name of the given path.
    /// </summary>
    ///<exception cref="System.ArgumentNullException"> when absolutePath is null.</exception>
    ///<param name="absolutePath">The absolute virtual path.</param>
    /// <returns> The provider name of the given path. </returns>
    public static string kkuml(this string absolutePath) {
      if (absolutePath == null) {
        throw new ArgumentNullException("absolutePath");
      }

      // The provider name is everything before the first ':', e.g. "root" for "root:/a/b".
      var rootMarkIndex = absolutePath.IndexOf(':');
      if (rootMarkIndex == NotFoundIndex) {
        return nvwhy;
      }

      var providerName = absolutePath.Substring(0, rootMarkIndex);
      // An empty or unusable name before the colon, as in ":/a", gives the marker value instead of
      // an empty provider.
      if (!vsbil.osszu(providerName)) {
        return providerName;
      }

      return nvwhy;
    }

    /// <summary>
    /// Combines containers and/or nodes into a single path.
    /// </summary>
    /// <param name="values">The parts of the path.</param>
    /// <returns> The string representing combined parts. </returns>
    public static string qvchb(params string[] values) {
      var path = new StringBuilder();
      for (var i = 0; i < values.Length; i++) {
        var item = values[i];
        // Null and empty parts are skipped, so they never add a doubled delimiter.
        if (string.IsNullOrEmpty(item)) {
          continue;
        }

        path.Append(item);
        // No delimiter goes after a part that already ends with '/' or after the last part, e.g.
        // ("a", "b/", "c") gives "a/b/c".
        if (!item.karmz() && !IsLastIndex(values, i)) {
          path.Append('/');
        }
      }

      return path.ToString();
    }

    /// <summary>
    /// Combines given virtual paths into a complex virtual path.
    /// </summary>
    /// <param name="path1">The first path.</param>
    /// <param name="path2">The second path.</param>
    /// <returns>Returns the combined virtual path.</returns>
    public static string bwhvh(string path1, string path2) {
      if (string.IsNullOrEmpty(path1)) {
        // A null second path becomes the empty string, so this method returns null only when a
        // null first path meets a non-empty second path.
        return path2 ?? string.Empty;
      }

      if (string.IsNullOrEmpty(path2)) {
        return path1;
      }

      // Only trailing slashes are trimmed, so a leading '/' on the second path is kept and ("a/",
      // "/b") gives "a//b".
      var first = path1.iwmsg();
      var second = path2.iwmsg();
      return vsbil.qxubk("{0}/{1}", first, second);
    }

    /// <summary>
    /// Combines paths from parameters considering specific root names.
    /// </summary>
    /// <param name="values">The array of paths to combines.</param>
    /// <returns> The string representing combined paths. </returns>
    public static string ujwgg(params string[] values) {
      var path = new StringBuilder();
      var rootAppended = false;
      for (int index = 0; index < values.Length; index++) {
        string item = values[index];
        // The first value is always taken as the root name and followed by ":/", e.g. ("root",
        // "a", "b") gives "root:/a/b".
        if (!rootAppended) {
          path.Append(item);
          path.Append(':');
          path.Append('/');
          rootAppended = true;
          continue;
        }

        string newItem = item;
        // Only one leading '/' is removed from later parts, so "//x" still adds a '/'.
        if (StartsWithDelimiter(newItem)) {
          newItem = newItem.Substring(1);
        }

        path.Append(newItem);
        // The trailing-slash test uses the original item, so a part that was only "/" becomes
        // empty and adds nothing.
        if (ShouldAppendDelimiter(values, newItem, item, index)) {
          path.Append('/');
        }
      }

      return path.ToString();
    }

    /// <summary>
    /// Combines a container name and node name into a single path.
    /// </summary>
    /// <param name="container">The container name.</param>
    /// <param name="node">The node name.</param>
    /// <returns> The string representing combined container and node names. </returns>
    public static string tiszv(string container, string node) {
      // Leading slashes on the node are dropped so the result has exactly one '/' after the root
      // mark, e.g. ("root", "/a") gives "root:/a".
      var trimmedNode = node.zpqnb();
      return vsbil.qxubk("{0}:/{1}", container, trimmedNode);
    }

    /// <summary>
    /// Combines a root name, container name and node name into a single path.
    /// </summary>
    /// <param name="root">The root name.</param>
    /// <param name="container">The container name.</param>
    /// <param name="node">The node name.</param>
    /// <returns> The string representing combined root, container and node names. </returns>
    public static string edday(string root, string container, string node) {
      var trimmedContainer = container.zpqnb();
      var trimmedNode = node.zpqnb();
      if (string.IsNullOrEmpty(trimmedContainer)) {
        // The untrimmed node is passed on here; the called method trims it again.
        return hgtuh.tiszv(root, node);
      }

      if (string.IsNullOrEmpty(trimmedNode)) {
        return hgtuh.tiszv(root, container);
      }

      return vsbil.necsc("{0}:/{1}/{2}", root, trimmedContainer, trimmedNode);
    }

    private static bool ShouldAppendDelimiter(string[] values, string item, string origItem, int index) {
      return !string.IsNullOrEmpty(item)
             && !origItem.Last().Equals('/')
             && !IsLastIndex(values, index);
    }

    private static bool StartsWithDelimiter(string item) {
      if (!string.IsNullOrEmpty(item)) {
        return item[0].Equals('/');
      }

      return false;
    }

    /// <summary>
    /// Gets list of items which names matched to provided mask only.
    /// </summary>
    /// <exception cref="System.ArgumentNullException">source is null. Or mask is null. Of nameSelector is null.</exception>
    /// <param name="source">The list on elements to query.</param>
    /// <param name="nameSelector">The function which returns name of an item.</param>
    /// <param name="mask">The mask to match item name to.</param>
    /// <typeparam name="T">Type of items to query.</typeparam>
    /// <returns>List of filtered items.</returns>
    public static IEnumerable<T> loocb<T>(this IEnumerable<T> source, Func<T, string> nameSelector, string mask) {
      if (source == null) {
        throw new ArgumentNullException("source");
      }

      if (nameSelector == null) {
        throw new ArgumentNullException("nameSelector");
      }

      if (mask == null) {
        throw new ArgumentNullException("mask");
      }

      // A mask of "*" or an empty mask returns the source itself with no filtering and no regex
      // built.
      if (mask == "*" || mask.Equals(string.Empty)) {
        return source;
      }

      return hgtuh.FilterItems(source, nameSelector, mask);
    }

    /// <summary>
    /// Gets list of items which names matched to provided mask only.
    /// </summary>
    /// <exception cref="System.ArgumentNullException">nodeNames is null. Or mask is null.</exception>
    /// <param name="nodeNames">The list on elements to query.</param>
    /// <param name="mask">The mask to match item name to.</param>
    /// <returns>List of filtered items.</returns>
    public static IEnumerable<string> iymke(this IEnumerable<string> nodeNames, string mask) {
      if (nodeNames == null) {
        throw new ArgumentNullException("nodeNames");
      }

      if (mask == null) {
        throw new ArgumentNullException("mask");
      }

      // A mask of "*" or an empty mask returns the input sequence itself with no filtering.
      if (mask == "*" || mask.Equals(string.Empty)) {
        return nodeNames;
      }

      return hgtuh.FilterNames(nodeNames, mask);
    }

    /// <summary>
    /// Gets list of items which names matched to provided mask only.
    /// </summary>
    /// <exception cref="System.ArgumentNullException">nodeNames is null. Or mask is null. Or getItemNameFunc is null.</exception>
    /// <param name="nodeNames">The list on elements to query.</param>
    /// <param name="mask">The mask to match item name to.</param>
    /// <param name="getItemNameFunc">Function that gets item name by item.</param>
    /// <typeparam name="TItem">Type of items to query.</typeparam>
    /// <returns>List of filtered items.</returns>
    public static IEnumerable<TItem> nqeez<TItem>(this IEnumerable<TItem> nodeNames, string mask, Func<TItem, string> getItemNameFunc) {
      if (nodeNames == null) {
        throw new ArgumentNullException("nodeNames");
      }

      if (mask == null) {
        throw new ArgumentNullException("mask");
      }

      if (getItemNameFunc == null) {
        throw new ArgumentNullException("getItemNameFunc");
      }

      // A mask of "*" or an empty mask returns the input sequence itself without calling the name
      // function.
      if (mask == "*" || mask.Equals(string.Empty)) {
        return nodeNames;
      }

      return hgtuh.FilterItemsByName(nodeNames, mask, getItemNameFunc);
    }

    /// <summary>
    /// Checks that name of the container or node name is valid or not.
    /// </summary>
    /// <param name="nodeName">The container or node name to check.</param>
    /// <param name="virtualPathName">The virtual path name that allowed as name.</param>
    /// <returns>Specifying result and information about path check result.</returns>
    public static tnamu ppgee(string nodeName, string virtualPathName = null) {
      if (nodeName == null) {
        return new tnamu {
          llwqn = false, noivr = "Argument 'nodeName' cannot be null."
        };
      }

      if (nodeName.Length == 0) {
        return new tnamu {
          llwqn = false, noivr = "Argument 'nodeName' cannot be an empty string."
        };
      }

      // A root name followed by its root mark is accepted as a whole, even though ':' is otherwise
      // a prohibited character.
      if (virtualPathName != null && nodeName.Equals(virtualPathName + ":", StringComparison.OrdinalIgnoreCase)) {
        return true;
      }

      // The set of prohibited characters depends on the backslash mode; in the prohibited mode '\'
      // is rejected too.
      var invalidChars = inykw;

      int invalidIndex = nodeName.IndexOfAny(invalidChars);
      if (invalidIndex == NotFoundIndex) {
        return true;
      }

      int foundCount = 0;
      string details = string.Empty;
      char? lastInvalidChar = null;
      int lastInvalidIndex = NotFoundIndex;
      // At most 10 occurrences are listed in total, grouped by character in the order of the
      // separator set, not by position in the name.
      foreach (char invalidChar in invalidChars) {
        if (foundCount >= 10) {
          break;
        }

        int index = NotFoundIndex;
        // The search resumes one past the previous hit, starting at index 0 because the index
        // begins at -1.
        while ((index = nodeName.IndexOf(invalidChar, index + 1)) != NotFoundIndex && foundCount < 10) {
          lastInvalidChar = invalidChar;
          lastInvalidIndex = index;
          foundCount++;
          if (foundCount > 1) {
            details += "\n";
          }

          details += vsbil.qxubk("Character '{0}' at index '{1}'.", invalidChar, index);
        }
      }

      string hint = "Hint: The 'NodePath.GetInvalidFileNameChars()' method returns characters that are prohibited in node names.";
      string message;
      // Exactly one hit produces a one-line message that reuses the last recorded character and
      // index.
      if (foundCount == 1) {
        string singlePath = vsbil.qxubk("Argument 'nodeName' contains prohibited character '{0}' at index '{1}'.", lastInvalidChar, lastInvalidIndex);
        message = vsbil.qxubk("{0} {1}", singlePath, hint);
      } else {
        string summary = "Argument 'nodeName' contains prohibited characters.";
        message = vsbil.necsc("{0}\n{1}\n{2}", summary, details, hint);
      }

      return new tnamu {
        llwqn = false, noivr = message
      };
    }

    /// <summary>
    /// Gets the normalized path. This path always ends with delimiter.
    /// </summary>
    /// <param name="path">The absolute path to normalize.</param>
    /// <returns> Constructed normalized path. </returns>
    public static string hkuip(this string path) {
      if (string.IsNullOrEmpty(path)) {
        // The exception carries the text "path" as its message rather than as the parameter name.
        throw new ArgumentException("path");
      }

      var result = path;
      // A path that already ends with '/' is returned unchanged, so at most one slash is ever
      // added.
      if (!path.karmz()) {
        result = path + "/";
      }

      return result;
    }

    /// <summary>
    /// Gets the normalized path which starts with the delimiter.
    /// </summary>
    /// <param name="path">The absolute path to normalize.</param>
    /// <returns> Constructed normalized path. </returns>
    public static string emzxl(this string path) {
      if (string.IsNullOrEmpty(path)) {
        throw new ArgumentException("path");
      }

      var result = path;
      // Exactly one '/' is added, e.g. "a" gives "/a"; a path that already starts with '/' is
      // returned unchanged.
      if (path[0] != '/') {
        result = "/" + result;
      }

      return result;
    }

    /// <summary>
    /// Determines that the path ends with delimiter.
    /// </summary>
    /// <param name="path">The path to normalize.</param>
    /// <returns><c>true</c> if path ends with delimiter; <c>false</c> otherwise.</returns>
    public static bool karmz(this string path) {
      if (string.IsNullOrEmpty(path)) {
        return false;
      }

      return path[path.Length - 1] == '/';
    }

    /// <summary>
    /// Converts string to the virtual path type.
    /// </summary>
    /// <param name="source">The specified path represented by string.</param>
    /// <param name="rootPath"> The root path. </param>
    /// <returns> The path instance corresponding to given path string. </returns>
    public static yocrm kdyyp(this string source, yocrm rootPath) {
      return (yocrm)source.cwdep(rootPath);
    }

    /// <summary>
    /// Changes virtual path to the absolute one.
    /// </summary>
    /// <exception cref="System.ArgumentNullException"> when path or rootPath is null.</exception>
    /// <param name="path"> The path to modify. </param>
    /// <param name="rootPath"> The path that must be combined with the relative path. </param>
    /// <returns> If virtual path relative, modified for root. </returns>
    public static string cwdep(this string path, yocrm rootPath) {
      if (path == null) {
        throw new ArgumentNullException("path");
      }

      if (rootPath == null) {
        throw new ArgumentNullException("rootPath");
      }

      // An empty path or "/" alone refers to the root itself.
      if (path == string.Empty || (path.Length == 1
                                   && path.First() == '/')) {
        return rootPath.xwnom;
      }

      // Any ':' anywhere counts as a protocol, so a path holding a colon is returned unchanged
      // even if it is otherwise relative.
      if (!path.fwrpx()) {
        // For a root of "root:" and "/a/b" this gives "root:/a/b", because leading slashes are
        // dropped before the paths are joined.
        return hgtuh.bwhvh(rootPath.xwnom, path.zpqnb());
      }

      return path;
    }

    /// <summary>
    /// Determines whether the given path is contains protocol or not.
    /// </summary>
    /// <param name="absolutePath">The absolute virtual path.</param>
    /// <returns><c>true</c> if the given path contains protocol; <c>false</c> otherwise.</returns>
    public static bool fwrpx(this string absolutePath) {
      if (string.IsNullOrEmpty(absolutePath)) {
        return false;
      }

      var rootMarkIndex = absolutePath.IndexOf(':');
      return rootMarkIndex > NotFoundIndex;
    }

    /// <summary>
    /// Gets the normalized path the start of which is not starts with the slash.
    /// </summary>
    /// <param name="path">The absolute path to normalize.</param>
    /// <returns> Constructed normalized path. </returns>
    public static string zpqnb(this string path) {
      if (path == null) {
        throw new ArgumentNullException("path");
      }

      return path.TrimStart('/');
    }

    /// <summary>
    /// Gets the normalized path the end of which is not ends on the slash.
    /// </summary>
    /// <param name="path">The absolute path to normalize.</param>
    /// <returns> Constructed normalized path. </returns>
    public static string iwmsg(this string path) {
      if (path == null) {
        throw new ArgumentNullException("path");
      }

      return path.TrimEnd('/');
    }

    ///<summary>
    ///Converts the path to memory stream.
    ///</summary>
    ///<param name="path">The specified path.</param>
    ///<returns> The Memory stream with byte array representation of the path in UTF8.</returns>
    public static Stream hwdko(this yocrm path) {
      return vtjsq((string)path);
    }

    /// <summary>
    /// Converts path to memory stream.
    /// </summary>
    /// <exception cref="System.ArgumentNullException">when path is null.</exception>
    /// <param name="path">The specified path.</param>
    /// <returns> The Memory stream with byte array representation of the path in UTF8. </returns>
    public static Stream vtjsq(this string path) {
      if (path == null) {
        throw new ArgumentNullException("path");
      }

      return new MemoryStream(Encoding.UTF8.GetBytes(path));
    }

    ///<summary>
    ///Converts Stream with a string representation of the path to a string.
    ///</summary>
    ///<param name="pathStream">The specified path stream.</param>
    ///<returns>the converted string.</returns>
    public static string qkopt(this Stream pathStream) {
      if (pathStream == null) {
        throw new ArgumentNullException("pathStream");
      }

      // The stream is rewound so the whole content is decoded, which requires a seekable stream;
      // the position is left at the end afterwards.
      if (pathStream.Position != 0) {
        pathStream.Position = 0;
      }

      // The buffer is sized from the stream length, so a stream longer than the maximum array size
      // cannot be read this way.
      var bytes = new byte[pathStream.Length];
      gdmgi.kvdet(pathStream, bytes, 0, bytes.Length);
      return Encoding.UTF8.GetString(bytes);
    }

    /// <summary>
    /// Substitutes backslashes with slashes in the virtual path.
    /// </summary>
    /// <exception cref="ArgumentNullException">originalPath is <c>null</c>.</exception>
    /// <param name="originalPath">The original virtual path contains '\' character.</param>
    /// <returns>The modified path contains virtual path delimiter.</returns>
    public static string cpzdb(this string originalPath) {
      if (originalPath == null) {
        throw new ArgumentNullException("originalPath");
      }

      return originalPath.Replace('\\', '/');
    }

    /// <summary>
    /// Substitutes backslashes with slashes in the virtual path if backslashes are not allowed in node names (see <see cref="bbstv"/>).
    /// </summary>
    /// <exception cref="ArgumentNullException">originalPath is <c>null</c>.</exception>
    /// <param name="originalPath">The original virtual path contains '\' character.</param>
    /// <returns>The modified path contains virtual path delimiter; the original path if backslashes are allowed.</returns>
    public static string ufiav(this string originalPath) {
      if (originalPath == null) {
        throw new ArgumentNullException("originalPath");
      }

      if (bbstv) {
        // Returns original path if the option is enabled.
        return originalPath;
      }

      return originalPath.Replace('\\', '/');
    }

    /// <summary>
    /// Gets the extension of the specified path that has to be the last element of the path.
    /// </summary>
    /// <param name="path">The specified path.</param>
    /// <returns>
    /// The extension of the <paramref name="path"/>; <see cref="string.Empty"/> if there is no extension.
    /// </returns>
    public static string yqzjv(this string path) {
      if (string.IsNullOrEmpty(path)) {
        return string.Empty;
      }

      // Trailing slashes are removed first, so a folder path such as "root:/a.b/" still yields
      // ".b".
      var trimmedPath = path.iwmsg();
      var index = trimmedPath.LastIndexOf('.');
      // A name ending in '.' has no extension, e.g. "file." gives an empty string.
      if (index == NotFoundIndex || EndsWithDot(trimmedPath)) {
        return string.Empty;
      }

      // If the dot is after the last delimiter.
      if (trimmedPath.LastIndexOf('/') <= index) {
        // The extension keeps its leading dot, e.g. ".txt" for "root:/x/file.txt".
        return trimmedPath.Substring(index);
      }

      return string.Empty;
    }

    /// <summary>
    /// Determines if the path is an absolute path which ends with the root prefix.
    /// </summary>
    /// <param name="path">The path to determine.</param>
    /// <returns><c>true</c> if path is absolute and ends with the root prefix; <c>false</c> otherwise.</returns>
    public static bool hokdn(this string path) {
      // The regex is checked first, so a null path reaches the regex before EndsWith is ever
      // called.
      return aqizq(path) && path.EndsWith(ssazb);
    }

    /// <summary>
    /// Gets the name of the last path part without extension.
    /// </summary>
    /// <param name="path">The node path or relative path with extension.</param>
    /// <returns>The name without extension; <see cref="string.Empty"/> if there is no name.</returns>
    public static string yiwoa(this string path) {
      // When no '/' is found the path itself is taken as the name.
      string name = path.vfvsh();
      if (name == nvwhy && path.IndexOf('/') == NotFoundIndex)
        name = path;
      if (string.IsNullOrEmpty(name))
        return string.Empty;

      string extension = path.yqzjv();
      if (!string.IsNullOrEmpty(extension))
        return name.Substring(0, name.Length - extension.Length);

      return name;
    }

    private static bool IsLastIndex(string[] values, int index) {
      return index == values.Length - 1;
    }

    private static IEnumerable<T> FilterItems<T>(IEnumerable<T> source, Func<T, string> nameSelector, string mask) {
      var regex = hgtuh.CreateMaskRegex(mask);
      // The enumerator is disposed even when the caller stops iterating early.
      using (var en = source.GetEnumerator()) {
        while (en.MoveNext()) {
          T item = en.Current;
          string name = nameSelector(item);
          if (!regex.IsMatch(name)) {
            continue;
          }

          yield return item;
        }
      }
    }

    private static bool EndsWithDot(string path) {
      // A trailing dot means there is no extension.
      return path.Last() == '.';
    }

    private static bool EndsWithDelimiter(string path) {
      // Reading the last character throws on an empty string, so callers must pass at least one
      // character.
      return path[path.Length - 1] == '/';
    }

    private static IEnumerable<string> FilterNames(IEnumerable<string> nodeNames, string mask) {
      var regex = hgtuh.CreateMaskRegex(mask);
      using (var en = nodeNames.GetEnumerator()) {
        while (en.MoveNext()) {
          string name = en.Current;
          if (!regex.IsMatch(name)) {
            continue;
          }

          yield return name;
        }
      }
    }

    private static IEnumerable<TItem> FilterItemsByName<TItem>(IEnumerable<TItem> nodeNames, string mask, Func<TItem, string> getItemNameFunc) {
      var regex = hgtuh.CreateMaskRegex(mask);
      using (var en = nodeNames.GetEnumerator()) {
        while (en.MoveNext()) {
          TItem item = en.Current;
          string name = getItemNameFunc(item);
          if (!regex.IsMatch(name)) {
            continue;
          }

          yield return item;
        }
      }
    }

    private static Regex CreateMaskRegex(string mask) {
      string pattern = Regex.Escape(mask);
      // After escaping, '?' maps to one character and '*' maps to any run, anchored at both ends,
      // so "*.txt" becomes "^.*\.txt$"; matching is case-sensitive.
      pattern = StartAnchor + pattern.Replace(escapedSingleCharMask, ".").Replace(escapedAnyCharsMask, ".*") + EndAnchor;
      return new Regex(pattern);
    }

    private static string CheckName(string parentPath) {
      // A name starting with ':' has an empty provider part and is reported with the marker value.
      if (vsbil.osszu(parentPath) || parentPath[0].Equals(':')) {
        return nvwhy;
      }

      return parentPath;
    }

    private static bool EndsWithRootPrefix(string path) {
      // This builds the same ":/" text as the root prefix field, allocated on every call.
      return path.EndsWith(vsbil.qxubk("{0}{1}", ':', '/'));
    }

    private static Regex CreateRegex(string pattern) {
      // Path patterns match case-insensitively and culture-invariantly and are compiled, so each
      // instance is created once and cached in a field.
      return new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
    }

    #endregion /Internal properties and methods
  }

  /// <summary>
  /// The result of a node path check which specifies if a path is valid and any additional details.
  /// </summary>
  internal struct tnamu {
    /// <summary>
    /// Specifies whether the path checked was valid or not.
    /// </summary>
    public bool llwqn;

    /// <summary>
    /// Details regarding the result of the test. Generally, this is a more detailed description in addition to the value of <see cref="llwqn"/>.
    /// </summary>
    public string noivr;

    /// <summary>
    /// Implicit conversion into <see cref="tnamu"/> struct.
    /// </summary>
    /// <param name="result">the specified result which is being converted.</param>
    public static implicit operator tnamu(bool result) {
      // A bare true or false converts into a result with empty details, so successful checks carry
      // no message.
      return new tnamu() {
        llwqn = result, noivr = string.Empty
      };
    }

    /// <summary>
    /// Implicit conversion into <c>bool</c>.
    /// </summary>
    /// <param name="pathCheckResult">the specified path check result which is being converted.</param>
    public static implicit operator bool(tnamu pathCheckResult) {
      return pathCheckResult.llwqn;
    }
  }
}
