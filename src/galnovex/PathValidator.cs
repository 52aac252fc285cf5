/*
 * Checks that a path fits the chosen traversal mode before it is used, throwing ArgumentException
 * under the caller's parameter name. Null or empty paths pass. Wildcards are allowed only at or
 * after the separator position that vsbil.nzkht reports. The match-files modes reject paths that
 * end in a separator, "." or "..", which name a directory.
 */
using Rebex.IO;
using System;

namespace galnovex
{
    internal static class PathValidator
    {
        public static void Validate(string path, TraversalMode mode, string paramName)
        {
            // Uses xevry.dcgzc as the separator set.
            ValidateCore(path, mode, xevry.dcgzc, paramName);
        }

        public static void Validate(string path, TraversalMode mode, char[] separators, string paramName)
        {
            ValidateCore(path, mode, separators, paramName);
        }

        private static void ValidateCore(string path, TraversalMode mode, char[] separators, string paramName)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            int wildcardIndex = path.IndexOfAny(xevry.qlezo);
            if (wildcardIndex >= 0)
            {
                int separatorIndex = vsbil.nzkht(path, separators);
                // When no separator index is reported (a negative value), no wildcard index is
                // smaller, so the path passes. A wildcard at 1 against a separator index of 4
                // throws, and a wildcard at 5 against 4 passes.
                if (wildcardIndex < separatorIndex)
                {
                    throw new ArgumentException("Illegal use of wildcards in path.", paramName);
                }
            }
            if (mode == TraversalMode.MatchFilesDeep || mode == TraversalMode.MatchFilesShallow)
            {
                bool ambiguous = false;
                // Examples: "a/", "." and ".." fail. "a/." fails because the character before the
                // dot is a separator, and "a/.." fails because the character before ".." is one,
                // while "x.." and "file." pass.
                int index = path.Length - 1;
                if (Contains<char>(separators, path[index]))
                {
                    ambiguous = true;
                }
                else if (path[index] == '.')
                {
                    index--;
                    if (path.Length == 1)
                    {
                        ambiguous = true;
                    }
                    else if (path.Length == 2)
                    {
                        ambiguous = path[index] == '.' || Contains<char>(separators, path[index]);
                    }
                    else if (Contains<char>(separators, path[index]))
                    {
                        ambiguous = true;
                    }
                    else if (path[index] == '.')
                    {
                        ambiguous = Contains<char>(separators, path[index - 1]);
                    }
                }
                if (ambiguous)
                {
                    throw new ArgumentException("Ambiguous usage of path and mode.", paramName);
                }
            }
        }
        private static bool Contains<T>(T[] items, T value)
        {
            return Array.IndexOf<T>(items, value) >= 0;
        }
    }
}
