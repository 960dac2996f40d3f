/*
 * An abstract base for published REST service documents. It holds an undo-aware namespace name, a
 * path and a resource list, while subclasses supply the token and example URIs. Resources are
 * added after an optional edit, and they are removed only after the user confirms a warning, with
 * the removal running as one undoable step. Check adds errors for a path that is not a valid URI
 * path and for a namespace name that fails validation.
 */
using System.ComponentModel;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration
{    
    [ModelClass("Rest", "PublishedRestServiceBaseImpl")]
    public abstract class PublishedRestServiceBase : NamedDocument, IPublishedRestServiceBase
    {
        private readonly UndoAware<string> _namespaceName;

        private readonly UndoAware<string> _path;
        private readonly UndoAwareList<IPublishedRestResource> _resources;

        /// <summary>
        /// The placeholder for the application root URL, available to subclasses when they build
        /// their URIs.
        /// </summary>
        protected const string applicationRootUrlToken = "{applicationRootUrl}";

        public abstract string TokenUri { get; }
        public abstract string ExampleUri { get; }

        protected PublishedRestServiceBase(IFolder container, string name) : base(container, name)
        {
            _namespaceName = new UndoAware<string>(this, "DefaultNamespace");
            // The path starts out equal to the document name; the namespace starts as
            // DefaultNamespace.
            _path = new UndoAware<string>(this, name);
            _resources = new UndoAwareList<IPublishedRestResource>(this);
        }

        [UsedImplicitly]
        protected PublishedRestServiceBase(IFolder container) : this(container, "")
        {
        }

        public string NamespaceName
        {
            get { return _namespaceName.Value; }
            set { _namespaceName.Value = value; }
        }

        public string Path
        {
            get { return _path.Value; }
            set { _path.Value = value; }
        }

        public override bool UsedImplicitly
        {
            get { return true; }
        }

        public IList<IPublishedRestResource> Resources
        {
            get { return _resources; }
        }

        private void AddPublishedRestResource(IPublishedRestResource resource)
        {
            // The container is set before the resource joins the list, so its QualifiedName,
            // ExampleUri and help page resolve against this service.
            resource.Container = this;
            Resources.Add(resource);
        }

        public void CreateRestResource(IPublishedRestResource resource)
        {
            // Nothing is added when Edit returns false.
            if (resource.Edit())
                AddPublishedRestResource(resource);
        }

        private void RemovePublishedRestResource(IPublishedRestResource resource)
        {
            resource.Container = this;
            Resources.Remove(resource);
        }

        public void RemoveResource(IPublishedRestResource resource)
        {
            // Returns without changes when the user declines the warning.
            if (!Dialogs.AskWarning("Are you sure you wish to delete this resource?"))
                return;

            // Wrapped in UndoManager.Do so the removal can be undone as a single step named Remove
            // Rest Resource.
            UndoManager.Do(this, "Remove Rest Resource", () => RemovePublishedRestResource(resource));
        }

        public void CreateRestResource(bool edit)
        {
            var resource = new PublishedRestResource(this);
            // With edit false, the resource is added at once; with edit true, it is added only
            // when Edit returns true.
            if ((edit && resource.Edit()) || (!edit))
                AddPublishedRestResource(resource);
        }


        public override void Check(IProblems problems)
        {
            base.Check(problems);

            // Both checks run independently, so a service can receive both errors in one pass.
            if (!RestValidation.IsValidUriPath(Path))
            {
                problems.LegacyAddError("The service name should be a well-formed uri string.")
                    .At(this);
            }

            if (!RestValidation.IsValidNamespaceName(NamespaceName))
            {
                problems.LegacyAddError(
                    "The namespace name should start with a letter followed by letters, digits, or dots with a maximum length of 512 characters.")
                    .At(this);
            }

        }


    }
    
}
