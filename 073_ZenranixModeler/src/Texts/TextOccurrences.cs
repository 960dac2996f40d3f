/*
 * Gathers occurrences of texts, one per Text instance, for an optional source language. Each add
 * captures that language's translation as the occurrence's SourceText. Adding the same Text again
 * throws, even with a different origin object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Texts
{
    public class TextOccurrences
    {
        private readonly string sourceLanguageCode;
        private readonly HashSet<TextOccurrence> collection;

        internal TextOccurrences([CanBeNull]string sourceLanguageCode = null)
        {
            this.sourceLanguageCode = sourceLanguageCode;
            collection = new HashSet<TextOccurrence>();
        }

        public void AddOccurrence(IDocumentObject obj, Text text)
        {
            if (text == null)
            {
                throw new ArgumentNullException(nameof(text));
            }
            if (obj == null)
            {
                throw new ArgumentNullException(nameof(obj));
            }
            // HashSet.Add returns false when an occurrence for the same Text already exists, which
            // turns a repeat into an exception instead of a silent skip.
            if (!collection.Add(new TextOccurrence(obj, text, text.FindTranslation(sourceLanguageCode)?.Text)))
            {
                throw new InvalidOperationException("text already in occurrences");
            }
        }

        /// <summary>
        /// Each read copies the set into a fresh list. HashSet gives no guaranteed order.
        /// </summary>
        public ReadOnlyList<TextOccurrence> Occurrences => EnumerableUtil.ReadOnly(collection.ToList());
    }
}
