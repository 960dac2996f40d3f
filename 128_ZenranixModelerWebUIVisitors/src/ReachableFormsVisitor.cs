/*
 * Collects the pages, layouts, snippets and nanoflows reachable for one platform. ShouldProcess
 * drops objects whose platform is neither the visitor's own nor All, and then applies the
 * disabled-activity and page checks of the base classes. Process records each object that passes
 * and then lets the base classes follow its references and children. The sets are never cleared,
 * so visiting several profiles with one instance yields their union, and documents already reached
 * from an earlier profile are not walked again.
 */
namespace Zenranix.Modeler.WebUI.Visitors
{
    using System.Collections.Generic;
    using System.Linq;
    using Zenranix.Modeler.WebUI.Forms.Common;
    using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
    using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
    using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
    using Zenranix.Modeler.WebUI.Navigation;
    using Zenranix.Modeler.WebUI.Native.Navigation;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Microflows;
    using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
    using Zenranix.Modeler.Security;
    using Zenranix.Modeler.Utility;
    using Zenranix.ModelSDK.Client;

    public class ReachableFormsVisitor : ProjectVisitor
    {
        private SupportedPlatform platform;

        public ReachableFormsVisitor(SupportedPlatform platform)
        {
            this.platform = platform;
            this.Pages = new HashSet<Page>();
            this.Layouts = new HashSet<Layout>();
            this.Snippets = new HashSet<Snippet>();
            this.Nanoflows = new HashSet<Nanoflow>();
        }

        public ISet<Page> Pages { get; }

        public ISet<Layout> Layouts { get; }

        public ISet<Snippet> Snippets { get; }

        public ISet<Nanoflow> Nanoflows { get; }

        /// <summary>
        /// Builds a fresh set on each access, so later visits do not change a set already read;
        /// e.g. 2 pages, 1 layout and 3 snippets give 6 forms.
        /// </summary>
        public ISet<FormBase> AllForms =>
            new HashSet<FormBase>(this.Pages)
                .Concat(this.Layouts)
                .Concat(this.Snippets)
                .ToSet();

        /// <summary>
        /// Collects what a navigation profile of the project reaches: its home pages, menus and
        /// bottom bar items, and all they open.
        /// </summary>
        public void VisitNavigationProfile(IProject project, NavigationProfileBase profile)
        {
            // The profile becomes the single starting root, with a trace that holds only the
            // profile.
            Visit(profile);
        }

        protected override void Process(IDocumentObject documentObject, Trace trace)
        {
            switch (documentObject)
            {
                case Page page:
                    this.Pages.Add(page);
                    break;
                case Layout layout:
                    this.Layouts.Add(layout);
                    break;
                case Snippet snippet:
                    this.Snippets.Add(snippet);
                    break;
                case Nanoflow nanoflow:
                    this.Nanoflows.Add(nanoflow);
                    break;
                default:
                    break;
            }

            // Recorded before the walk goes deeper, so a document counts as reachable even when
            // none of its children pass.
            base.Process(documentObject, trace);
        }

        protected override bool ShouldProcess(IDocumentObject obj)
        {
            /* Do not visit objects of the incorrect platform. */
            var platform = obj.GetPlatform();
            // Objects of all platforms (SupportedPlatform.All) are treated as platform-neutral and kept.
            if ((platform != SupportedPlatform.All) && (platform != this.platform))
            {
                return false;
            }

            return base.ShouldProcess(obj);
        }
    }
}
