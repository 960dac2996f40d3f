using System;

namespace Zenranix.Modeler.VersionControl.Branches
{
    /// <summary>
    /// Revision line for any path that fits no known folder layout. It keeps the raw relative URL
    /// for both captions and for RelativeUrl, while Name holds its unescaped form.
    /// </summary>
    public class CustomRevLine : RevLine
    {
        private readonly string relativeUrl;

        public override string Caption => relativeUrl;
        public override string FullName => Name;

        public override string ShortCaption => relativeUrl;
        public override string RelativeUrl => relativeUrl;

        public CustomRevLine(string relativeUrl) : base(Uri.UnescapeDataString(relativeUrl))
        {
            this.relativeUrl = relativeUrl;
        }
    }
}
