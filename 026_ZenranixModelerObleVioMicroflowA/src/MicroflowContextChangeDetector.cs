/*
 * Raises MicroflowContextChanged when project edits may change what is suggested for one
 * microflow. Content changes count only for this microflow, any domain model or any page, and only
 * when they are not purely visual. Every project structure change counts. Handlers are attached in
 * the constructor and stay attached until Dispose removes them.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    public class MicroflowContextChangeDetector : IMicroflowContextChangeDetector, IDisposable
    {
        private readonly IMicroflowBase microflowBase;
        private readonly IProjectManager projectManager;

        public event Action MicroflowContextChanged;

        public MicroflowContextChangeDetector(IMicroflowBase microflowBase, IProjectManager projectManager)
        {
            this.microflowBase = microflowBase;
            this.projectManager = projectManager;
            projectManager.ProjectDocumentContentsChanged += OnDocumentContentsChanged;
            projectManager.AfterProjectStructureChanged += OnAfterProjectStructureChanged;
        }

        private void OnDocumentContentsChanged(DocumentContentsChangedEventArgs args)
        {
            var document = args.Document;
            if (document == microflowBase || document is IDomainModel || document is Page)
            { 
                // Edits flagged as visual only leave the context unchanged, so no event is raised
                // for them.
                if (!args.OnlyVisualChanges)
                {
                    MicroflowContextChanged?.Invoke();
                }
            }
        }

        private void OnAfterProjectStructureChanged()
        {
            MicroflowContextChanged?.Invoke();
        }

        public void Dispose()
        {
            projectManager.ProjectDocumentContentsChanged -= OnDocumentContentsChanged;
            projectManager.AfterProjectStructureChanged -= OnAfterProjectStructureChanged;
        }
    }
}
