/*
 * Describes a page template that is set once in the constructor: a name, an image, class and style
 * strings, and three widget trees for the main, accept and cancel parts. Equality and hashing
 * depend on the private Guid alone.
 */
using System;
using System.Drawing;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates
{
    public class PageTemplate
    {
        /// <summary>
        /// This is the only identity key, because Equals and GetHashCode read nothing else. Two
        /// templates with the same id but different names therefore compare equal.
        /// </summary>
        private readonly Guid id;

        public string Name { get; private set; }
        public string Class { get; private set; }
        public string Style { get; private set; }
        public Widget Contents { get; private set; }
        public Widget CancelContents { get; private set; }
        public Widget AcceptContents { get; private set; }
        public Image Image { get; private set; }

        public PageTemplate(Guid id, string name, Image image, string @class, string style, Widget contents, Widget acceptContents, Widget cancelContents)
        {
            this.id = id;
            CancelContents = cancelContents;
            AcceptContents = acceptContents;
            Name = name;
            Contents = contents;
            Image = image;
            Class = @class;
            Style = style;
        }

        private bool Equals(PageTemplate other)
        {
            return id.Equals(other.id);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The runtime types must match exactly, so a subclass instance never equals a plain
            // PageTemplate, even when both have the same id.
            if (obj.GetType() != GetType()) return false;
            return Equals((PageTemplate) obj);
        }

        public override int GetHashCode()
        {
            return id.GetHashCode();
        }
    }
}
