/*
 * Turns a repository-relative Subversion URL into a branch-line object and defines the three kinds
 * it can produce. Create splits the URL on '/' and sorts the result. A lone "trunk" maps to the
 * shared SvnMainLine, "branches/<name>" maps to a BranchRevLine with the name unescaped, and
 * anything else maps to a CustomRevLine that keeps the raw URL. BranchRevLine escapes the name
 * again when it rebuilds its URL, so names with spaces round-trip.
 */
namespace Zenranix.Modeler.VersionControl.Branches
{
    using System;
    using System.Linq;

    internal class SvnBranchFactory
    {
        internal static SvnMainLine TrunkInstance { get; } = new SvnMainLine();

        public static SvnRevLine Create(Uri relativeUri)
        {
            SvnRevLine result;
            // Empty entries are dropped, so "/trunk/" and "trunk" both yield the single token
            // "trunk".
            string[] toks = relativeUri.ToString().Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (toks.Length == 1 && toks[0] == "trunk")
            {
                result = TrunkInstance;
            }
            else if (toks.Length == 2 && toks[0] == "branches")
            {
                // For "branches/my%20fix" the name becomes "my fix". A deeper path such as
                // "branches/a/b" has three tokens and falls through to CustomRevLine.
                result = new BranchRevLine(Uri.UnescapeDataString(toks.Last()));
            }
            else
            {
                result = new CustomRevLine(relativeUri.ToString());
            }

            return result;
        }
    }

    internal sealed class SvnMainLine : SvnRevLine
    {
        const string CAPTION = "Main line";

        internal SvnMainLine()
            : base("main")
        {
        }

        public override string Caption => CAPTION;

        /// <summary>
        /// The name is "main", but every path form is "trunk", so only the captions use the name.
        /// </summary>
        public override string FullName => "trunk";

        public override string ShortCaption => CAPTION;

        public override string WebSafeName => "trunk";

        public override string RelativeUrl => "trunk";
    }

    internal sealed class BranchRevLine : SvnRevLine
    {
        internal const string FOLDER_NAME = "branches";

        public override string Caption => $"Branch line '{Name}'";

        public override string FullName => "branches/" + Name;

        public override string ShortCaption => this.Name;

        public override string WebSafeName => RelativeUrl;

        /// <summary>
        /// Escapes the name again, so the line for "my fix" gives "branches/my%20fix".
        /// </summary>
        public override string RelativeUrl => "branches/" + Uri.EscapeDataString(Name);

        public BranchRevLine(string name)
            : base(name)
        {
        }
    }

    internal sealed class CustomRevLine : SvnRevLine
    {
        readonly string relativeUrl;

        public override string Caption => relativeUrl;

        public override string FullName => this.Name;

        public override string ShortCaption => relativeUrl;

        public override string WebSafeName => relativeUrl;

        public override string RelativeUrl => relativeUrl;

        public CustomRevLine(string relativeUrl)
            : base(Uri.UnescapeDataString(relativeUrl))
        {
            // The escaped URL is kept for every path and caption, while Name and FullName carry
            // the unescaped form.
            this.relativeUrl = relativeUrl;
        }
    }
}
