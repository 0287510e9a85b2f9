/*
 * Provides two LINQ-style helpers. Split groups a string's characters into runs by comparing each
 * character with the one before it. Decide maps each element through one of two functions, chosen
 * per element by a predicate. DateTimeGadget chains them to break its format string into coloured
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer
{
    internal static class FunctionalExtensions
    {
        /// <summary>
        /// A character joins the current element while predicate(previous, current) is true, and a
        /// false starts a new element. Example: with "both letters or both non-letters", "dd.MM"
        /// gives "dd", ".", "MM".
        /// </summary>
        public static String[] Split(this String source, Func<Char, Char, Boolean> predicate)
        {
            // Null or empty input gives an empty array, and one character gives that character
            // alone.
            if (String.IsNullOrEmpty(source)) return new String[0];
            if (source.Length <= 1) return new[] {source};

            Func<Char, String> charToStringFunc = (c) => new String(c, 1);

            var elements = new List<String> { charToStringFunc(source[0]) };
            var prevChar = source[0];

            for (var i = 1; i < source.Length; i++)
            {
                var currChar = source[i];
                if (predicate(prevChar, currChar))
                {
                    elements[elements.Count - 1] += currChar;
                }
                else
                {
                    elements.Add(charToStringFunc(currChar));
                }

                prevChar = currChar;
            }

            return elements.ToArray();
        }

        public static IEnumerable<TResult> Decide<TSource, TResult>(
            this IEnumerable<TSource> source,
            Func<TSource, Boolean> predicate,
            Func<TSource, TResult> ifTrue,
            Func<TSource, TResult> ifFalse)
        {
            // Select is lazy, so the predicate and the chosen function run per element only when
            // the result is enumerated.
            return source.Select(ele => (predicate(ele)) ? ifTrue(ele) : ifFalse(ele));
        }
    }
}
