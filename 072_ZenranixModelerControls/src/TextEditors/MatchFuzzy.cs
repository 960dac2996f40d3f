/*
 * Performs fuzzy matching: it finds every way the query's characters can occur in order, ignoring
 * case, within a text, and picks the tightest. GetAllMatches finds each position of the query's
 * first character and recurses on the rest of the query over the text after it. Match.Combine
 * shifts each result back into the full text's positions. Match records the matched character
 * positions, splits text into matched and unmatched runs for display, and ranks matches by number
 * of runs, then gap size, then start position.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Controls.TextEditors
{
    /// <summary>
    /// Holds the text positions matched by the query, in ascending order as produced by the
    /// matcher.
    /// </summary>
    public class Match
    {
        public Match(IEnumerable<int> indexes)
        {
            MatchingIndexes = new List<int>(indexes);
        }

        private List<int> MatchingIndexes { get; }

        public int Offset => MatchingIndexes.First();

        /// <summary>
        /// For positions {0,1,5} in "HelloWorld" this gives "He" and "W".
        /// </summary>
        public IEnumerable<string> MatchingParts(string text)
        {
            return Split(text, index => MatchingIndexes.Contains(index));
        }

        /// <summary>
        /// For positions {0,1,5} in "HelloWorld" this gives "llo" and "orld".
        /// </summary>
        public IEnumerable<string> NonMatchingParts(string text)
        {
            return Split(text, index => !MatchingIndexes.Contains(index));
        }

        /// <summary>
        /// Interleaves matched and unmatched runs in text order, starting with matched runs when
        /// position 0 matched; the flag tells the caller which kind comes first.
        /// </summary>
        public (IEnumerable<string> parts, bool startsWithMatch) ToParts(string text)
        {
            var startsWithMatch = MatchingIndexes.First() == 0;
            var matches = MatchingParts(text).ToList();
            var nonMatches = NonMatchingParts(text).ToList();
            var first = startsWithMatch ? matches : nonMatches;
            var second = startsWithMatch ? nonMatches : matches;

            var combined = new List<string>();
            while (first.Any() || second.Any())
            {
                if (first.Any())
                {
                    combined.Add(first.First());
                    first.RemoveAt(0);
                }

                if (second.Any())
                {
                    combined.Add(second.First());
                    second.RemoveAt(0);
                }
            }

            return (combined, startsWithMatch);
        }

        /// <summary>
        /// Collects consecutive positions that pass the predicate and yields each run when the next
        /// position fails or the text ends.
        /// </summary>
        private static IEnumerable<string> Split(string text, Func<int, bool> includeIndexFunc)
        {
            var current = new List<char>();
            var index = 0;
            while (index < text.Length)
            {
                if (includeIndexFunc(index))
                {
                    current.Add(text[index]);
                }

                var nextIndex = index + 1;
                if (nextIndex >= text.Length || !includeIndexFunc(nextIndex))
                {
                    if (current.Any())
                    {
                        yield return new string(current.ToArray());
                        current = new List<char>();
                    }
                }

                index++;
            }
        }

        /// <summary>
        /// The tail was matched against the text after matchIndex, so its positions are shifted by
        /// matchIndex + 1; tail {0,3} after position 0 becomes {0,1,4}.
        /// </summary>
        public static IEnumerable<Match> Combine(int matchIndex, IEnumerable<Match> tailMatches)
        {
            return tailMatches.Select(tailMatch =>
            {
                var tailMatchIndexes = tailMatch.MatchingIndexes.Select(i => i + matchIndex + 1);
                return new Match(new[] { matchIndex }.Concat(tailMatchIndexes));
            });
        }

        public override string ToString()
        {
            return "Match indexes:" + string.Join(",", MatchingIndexes);
        }

        /// <summary>
        /// Counts runs of consecutive positions: {0,1,4} has two runs.
        /// </summary>
        private int NumGroups
        {
            get
            {
                var result = 1;
                for (var i = 0; i < MatchingIndexes.Count - 1; i++)
                {
                    if (MatchingIndexes[i] + 1 != MatchingIndexes[i + 1])
                    {
                        result++;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Unmatched characters between the first and last match: {0,4} spans 5 characters with 2
        /// matched, giving 3.
        /// </summary>
        private int SpacesInMatch => MatchingIndexes.Last() - MatchingIndexes.First() + 1 - MatchingIndexes.Count;

        public static readonly IComparer<Match> Comparer = new MatchComparer();

        private class MatchComparer : IComparer<Match>
        {
            /// <summary>
            /// Null sorts first; otherwise fewer runs win, then fewer gaps, then the earlier start.
            /// </summary>
            public int Compare(Match x, Match y)
            {
                switch (x)
                {
                    case null when y == null:
                        return 0;
                    case null:
                        return -1;
                }

                if (y == null)
                {
                    return 1;
                }

                int result;

                var numXGroups = x.NumGroups;
                var numYGroups = y.NumGroups;
                result = numXGroups - numYGroups;
                if (result != 0)
                {
                    return result;
                }

                var xSpaces = x.SpacesInMatch;
                var ySpaces = y.SpacesInMatch;
                result = xSpaces - ySpaces;
                if (result != 0)
                {
                    return result;
                }

                return x.Offset - y.Offset;
            }
        }
    }

    public class MatchFuzzy
    {
        public Match GetBestMatch(string query, string text)
        {
            return GetBestMatch(GetAllMatches(query, text));
        }

        private Match GetBestMatch(IEnumerable<Match> matches)
        {
            // Only the first MaxResultsToConsider candidates, in generation order, are ranked;
            // null means all of them, and no candidates gives null.
            return matches.Take(MaxResultsToConsider ?? int.MaxValue).OrderBy(x => x, Match.Comparer).FirstOrDefault();
        }

        /// <summary>
        /// For query "ab" in "abcab", 'a' occurs at 0 and 3, and the tails give {0,1}, {0,4} and
        /// {3,4}; the comparer ranks {0,1} best.
        /// </summary>
        public IEnumerable<Match> GetAllMatches(string query, string text)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(query) || query.Length > text.Length)
            {
                return Enumerable.Empty<Match>();
            }
            var queryCharIndexes = GetCharIndexes(query.First(), text);
            if (query.Length == 1)
            {
                return queryCharIndexes.Select(i => new Match(new[] { i }));
            }

            return queryCharIndexes.SelectMany(m => Match.Combine(m, GetTailMatches(m, query, text)));
        }

        private static IEnumerable<int> GetCharIndexes(char queryChar, string text)
        {
            for (var index = 0; index < text.Length; index++)
            {
                // Comparison is case-insensitive through upper-casing both characters.
                if (Char.ToUpper(text[index]) == Char.ToUpper(queryChar))
                {
                    yield return index;
                }
            }
        }

        private IEnumerable<Match> GetTailMatches(int matchIndex, string query, string text)
        {
            // There is no tail when the query has one character, the match is the text's last
            // character, or too little text remains; length 5, index 3 and query length 3 give 3 >
            // 2, so nothing is returned.
            if (query.Length == 1 || matchIndex + 1 > text.Length - 1 || query.Length > text.Length - matchIndex)
            {
                return Enumerable.Empty<Match>();
            }
            var queryTail = query.Substring(1, query.Length - 1);
            var textTail = text.Substring(matchIndex + 1, text.Length - (matchIndex + 1));
            return GetAllMatches(queryTail, textTail);
        }

        public int? MaxResultsToConsider { get; set; }
    }
}
