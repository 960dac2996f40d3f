/*
 * Splits a string into consecutive runs of normal and highlighted text. It marks each character
 * covered by a case-insensitive match of the search text or of any of its space-separated words.
 * It then cuts the text wherever the mark changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;

namespace Zenranix.Modeler.Controls.Highlighting;

public static class HighlightingTextPartHelper
{
    public static IEnumerable<HighlightingTextPart> GetTextParts([CanBeNull] String text, [CanBeNull] String highlightText)
    {
        // Null or empty text yields no parts. This also keeps BuildTextParts from reading bit zero
        // of an empty mask.
        if (String.IsNullOrEmpty(text))
        {
            return new List<HighlightingTextPart>();
        }
        
        var highlightBitMask = BuildHighlightingMask(text, highlightText);
        return BuildTextParts(text, highlightBitMask);
    }

    private static BitArray BuildHighlightingMask([NotNull]String text, [CanBeNull]String highlightText)
    {
        var highlightMask = new BitArray(text.Length);

        if (String.IsNullOrWhiteSpace(highlightText))
        {
            return highlightMask;
        }
        
        // Words are de-duplicated without regard to case, and the whole search phrase is added as
        // well. For example, "foo bar" searches for "foo", "bar" and "foo bar".
        var highlightWords = highlightText.Split(" ".ToArray(), StringSplitOptions.RemoveEmptyEntries)
                                          .ToHashSet(StringComparer.OrdinalIgnoreCase);
        highlightWords.Add(highlightText);

        foreach (var highlightWord in highlightWords)
        {
            var offset = 0;
            while (true)
            {
                var indexOf = text.IndexOf(highlightWord, offset, StringComparison.OrdinalIgnoreCase);
                if (indexOf == -1)
                {
                    break;
                }
                for (var i = indexOf; i < indexOf + highlightWord.Length; i++)
                {
                    highlightMask[i] = true;
                }

                // The search resumes after each match, so matches of one word do not overlap.
                // Overlapping matches from different words just set the same bits again.
                offset = indexOf + highlightWord.Length;
            }
        }
        return highlightMask;
    }

    private static IEnumerable<HighlightingTextPart> BuildTextParts(string text, BitArray highlightBitMask)
    {
        var textParts = new List<HighlightingTextPart>();
        var partStartIndex = 0;

        void AddTextPart(int partEndIndex)
        {
            var newTextPartIsHighligtting = highlightBitMask[partStartIndex];
            textParts.Add(new HighlightingTextPart(text.Substring(partStartIndex, partEndIndex - partStartIndex), newTextPartIsHighligtting ? HighlightingTextPartMode.Highlight : HighlightingTextPartMode.Normal));
        }

        // For example, text "abcde" with mask 01100 gives "a" normal, "bc" highlighted and "de"
        // normal, because a part is closed at i=1 and at i=3.
        for (var i = 0; i < highlightBitMask.Length; i++)
        {
            if (highlightBitMask[partStartIndex] != highlightBitMask[i])
            {
                AddTextPart(i);
                partStartIndex = i;
            }
        }
        // The last run is added after the loop, because no later change of mark closes it.
        AddTextPart(highlightBitMask.Length);

        return textParts;
    }
}
