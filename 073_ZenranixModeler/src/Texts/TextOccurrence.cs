/*
 * Records one place where a Text is used: the origin object, the Text, and the source-language
 * string captured when the occurrence was made. The selectable element and the document are looked
 * up from the origin on first access and then cached. Equality rests only on which Text instance
 * is referenced, so TextOccurrences' HashSet rejects a second occurrence of the same Text even
 * from another origin.
 */
using System;

using Zenranix.Common;

using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Texts
{
    public class TextOccurrence
    {
        // texts occur in an element
        private IDocumentObject origin;

        // the stored text itself
        private readonly Text text;
        
        private IDocumentObject selectableElement;
        
        private IDocument document;

        public Guid ID => text.ID;

        [CanBeNull]
        public string SourceText { get; }
        
        /// <summary>
        /// Assigns the field on first read, so the origin is asked only once.
        /// </summary>
        public IDocumentObject SelectableElement => selectableElement ?? (selectableElement = origin.GetSelectableElement());
        
        public IDocument Document => document ?? (document = origin.GetDocument());
        
        public TextOccurrence(IDocumentObject origin, Text text, [CanBeNull] string sourceText)
        {
            this.origin = origin;
            this.text = text;
            SourceText = sourceText;
        }

        [CanBeNull]
        public string FindTranslation(string languageCode)
        {
            // Returns null when no translation has the code. The current text is read, not the
            // captured SourceText.
            return this.text.FindTranslation(languageCode)?.Text;
        }

        public Text Text => text;

        #region Comparable

        private bool Equals(TextOccurrence other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // The origin is ignored, and Text instances are compared by reference only.
            return ReferenceEquals(other.Text, text);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // An exact type check, so instances of subclasses never compare equal.
            if (obj.GetType() != typeof (TextOccurrence))
            {
                return false;
            }
            return Equals((TextOccurrence) obj);
        }

        public override int GetHashCode()
        {
            return text != null ? text.GetHashCode() : 0;
        }

        #endregion
    }

}
