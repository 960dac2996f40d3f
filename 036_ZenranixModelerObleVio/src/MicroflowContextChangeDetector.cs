/*
 * Raises MicroflowContextChanged when something that can affect one microflow's context changes:
 * its own contents, any domain model's contents, or the project structure. It subscribes to the
 * project manager's events on construction and stays subscribed until Dispose.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio
{
    public class MicroflowContextChangeDetector : IMicroflowContextChangeDetector, IDisposable
    {
        private readonly IMicroflowBase microflowBase;
        private readonly IProjectManager projectManager;

        public MicroflowContextChangeDetector(IMicroflowBase microflowBase, IProjectManager projectManager)
        {
            this.microflowBase = microflowBase;
            this.projectManager = projectManager;
            // Because of these subscriptions, the project manager holds a reference to this
            // detector until Dispose removes the handlers.
            projectManager.ProjectDocumentContentsChanged += OnDocumentContentsChanged;
            projectManager.AfterProjectStructureChanged += OnAfterProjectStructureChanged;
        }

        public event Action MicroflowContextChanged;

        private void OnDocumentContentsChanged(IDocument document)
        {
            // This is a reference comparison, so edits to other microflows are ignored, while
            // edits to any domain model are passed on.
            if (document == microflowBase || document is IDomainModel)
            {
                MicroflowContextChanged?.Invoke();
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
