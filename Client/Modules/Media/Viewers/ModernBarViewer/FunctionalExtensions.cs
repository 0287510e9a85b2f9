/*
 * Splits a string into consecutive runs of characters, where a caller-supplied predicate on each
 * adjacent pair decides whether the next character extends the current run or starts a new one.
 */
namespace Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer
{
    using System;
    using System.Collections.Generic;

    internal static class FunctionalExtensions
    {
        public static string[] Split(this string source, Func<char, char, bool> predicate)
        {
            // Null and empty both yield an empty array, so callers can enumerate the result
            // without checks.
            if (string.IsNullOrEmpty(source))
            {
                return new string[0];
            }

            if (source.Length <= 1)
            {
                return new[] { source };
            }

            Func<char, string> stringFromChar = c => new string(new[] { c });
            var result = new List<string>();
            var prevChar = source[0];
            result.Add(stringFromChar(prevChar));
            for (var i = 1; i < source.Length; i++)
            {
                char currChar = source[i];
                // The predicate compares the previous character, not the run's first one, so
                // "HH:mm" with a same-kind test gives "HH", ":" and "mm".
                if (predicate(prevChar, currChar))
                {
                    result[result.Count - 1] += currChar;
                }
                else
                {
                    result.Add(stringFromChar(currChar));
                }

                prevChar = currChar;
            }

            return result.ToArray();
        }
    }
}
