/*
 * Records every page, layout, snippet and nanoflow that the project walk processes, one set per
 * kind. The sets are read after Visit returns, and the visitor leaves the traversal itself
 * unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Navigation;
using Zenranix.Modeler.WebUI.Navigation;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;

namespace Zenranix.Modeler.WebUI.Export.Visitors
{
    internal class ReachableFormsVisitor : ProjectVisitor
    {
        /// <summary>
        /// Builds a new set on every read from pages, layouts and snippets only. Nanoflows are not
        /// included, and changes to the result do not reach the three sets.
        /// </summary>
        public ISet<FormBase> AllForms => new HashSet<FormBase>(Pages).Concat(Layouts).Concat(Snippets).ToSet();

        public ISet<Page> Pages { get; } = new HashSet<Page>();

        public ISet<Layout> Layouts { get; } = new HashSet<Layout>();

        public ISet<Snippet> Snippets { get; } = new HashSet<Snippet>();

        public ISet<Nanoflow> Nanoflows { get; } = new HashSet<Nanoflow>();

        /// <summary>
        /// Snippets walked inline under repeated calls arrive here many times, but the sets keep
        /// each form once.
        /// </summary>
        protected override void Process(IDocumentObject documentObject, Trace trace)
        {
            switch (documentObject)
            {
                case Page page:
                    Pages.Add(page);
                    break;

                case Layout layout:
                    Layouts.Add(layout);
                    break;

                case Snippet snippet:
                    Snippets.Add(snippet);
                    break;

                case Nanoflow nanoflow:
                    Nanoflows.Add(nanoflow);
                    break;
            }

            // Without this call, traversal would stop at every recorded form and nothing beyond it
            // would be found.
            base.Process(documentObject, trace);
        }
    }
}
