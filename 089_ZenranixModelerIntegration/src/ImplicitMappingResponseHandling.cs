/*
 * Models REST response handling that imports the response through an ImportObjectMappingElement
 * root and reports that root's data type as its result type. Like the request-body counterpart, it
 * is a one-slot mapping-element container whose child operations read or replace
 * RootMappingElement. The constructor creates the root with this object as its container, and the
 * setter rejects null and re-parents.
 */
#nullable enable
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [SelectableElement]
    [ModelClass("Rest", "ImplicitMappingResponseHandling", SdkName = "Rest$ImplicitMappingResponseHandling")]
    public sealed class ImplicitMappingResponseHandling : RestOperationResponseHandling, IRootMappingElementContainer
    {
        [ModelProperty("RootMappingElement", RetentionType.Persistent, SdkName = "rootMappingElement")]
        public ImportObjectMappingElement RootMappingElement
        {
            get => _rootMappingElement.Value;
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException(nameof(value));
                }

                _rootMappingElement.Value = value;
                value.Container = this;
            }
        }

        private readonly UndoAware<ImportObjectMappingElement> _rootMappingElement;

        public bool IsMapped => RootMappingElement.Entity != null;

        /// <summary>
        /// This list has no ModelProperty attribute, unlike RootMappingElement, and starts empty
        /// for every instance.
        /// </summary>
        public List<IElement> SkippedElements { get; } = [];

        public IList<IMappingElement> GetChildren()
        {
            if (RootMappingElement != null)
            {
                return new List<IMappingElement> { RootMappingElement };
            }

            return new List<IMappingElement>();
        }

        public void AddChild(IMappingElement child)
        {
            RootMappingElement = child as ImportObjectMappingElement;
        }

        /// <summary>
        /// The index is ignored; inserting replaces the single root, as AddChild does.
        /// </summary>
        public void InsertChild(int index, IMappingElement child)
        {
            RootMappingElement = child as ImportObjectMappingElement;
        }

        public void RemoveChild(IMappingElement child)
        {
            if (child == RootMappingElement)
            {
                RootMappingElement = null;
            }
        }

        /// <summary>
        /// The root's own path is matched before the root is asked to search beneath itself.
        /// </summary>
        public IMappingElement? FindChild(IElementPath elementPath)
        {
            if (RootMappingElement.Path.Equals(elementPath))
            {
                return RootMappingElement;
            }

            return RootMappingElement?.FindMappingElement(elementPath);
        }

        /// <summary>
        /// True marks the import direction, the opposite of ImplicitMappingBody.
        /// </summary>
        public bool IsImport => true;
        /// <summary>
        /// The type follows the root element, so replacing the mapped root changes the type this
        /// handling reports.
        /// </summary>
        public override DataType DataType => RootMappingElement.DataType;

        public ImplicitMappingResponseHandling(IDocumentObject container) : base(container)
        {
            _rootMappingElement = new UndoAware<ImportObjectMappingElement>(this, new ImportObjectMappingElement(this));
        }

        public override string GetHelpPageName() => "consumed-rest-service";
    }
}
