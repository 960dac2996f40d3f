/*
 * Models a REST request body produced by an export mapping whose single root is an
 * ExportObjectMappingElement, together with a test value. It serves as a mapping-element container
 * with one child slot: the child operations read or replace RootMappingElement, and lookups start
 * from it. The constructor creates both the root and the test value with this body as their
 * container, and both setters reject null and re-parent the new value.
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
    [ModelClass("Rest", "ImplicitMappingBody", SdkName = "Rest$ImplicitMappingBody", IndependentProperties = true)]
    public sealed class ImplicitMappingBody : Body, IRootMappingElementContainer
    {
        [ModelProperty("RootMappingElement", RetentionType.Persistent, SdkName = "rootMappingElement")]
        public ExportObjectMappingElement RootMappingElement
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

        private readonly UndoAware<ExportObjectMappingElement> _rootMappingElement;

        [ModelProperty("TestValue", RetentionType.Default, SdkName = "testValue")]
        public Value TestValue
        {
            get => _testValue.Value;
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException(nameof(value));
                }

                _testValue.Value = value;
                value.Container = this;
            }
        }

        private readonly UndoAware<Value> _testValue;

        /// <summary>
        /// The body counts as mapped once its root element refers to an entity.
        /// </summary>
        public bool IsMapped => RootMappingElement.Entity != null;

        /// <summary>
        /// Each call returns a new list holding the root when it is set, so callers can change the
        /// list without affecting the body.
        /// </summary>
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
            RootMappingElement = child as ExportObjectMappingElement;
        }

        /// <summary>
        /// The index is ignored: with only one slot, inserting behaves like AddChild and replaces
        /// the current root.
        /// </summary>
        public void InsertChild(int index, IMappingElement child)
        {
            RootMappingElement = child as ExportObjectMappingElement;
        }

        public void RemoveChild(IMappingElement child)
        {
            if (child == RootMappingElement)
            {
                RootMappingElement = null;
            }
        }

        /// <summary>
        /// The root's own path is checked first; otherwise the search for deeper elements is
        /// delegated to the root.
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
        /// False marks the export direction; the response-side container returns true.
        /// </summary>
        public bool IsImport => false;

        public ImplicitMappingBody(RestOperationMethod container) : base(container)
        {
            _rootMappingElement = new UndoAware<ExportObjectMappingElement>(this, new ExportObjectMappingElement(this));
            _testValue = new UndoAware<Value>(this, new StringValue(this, ""));
        }

        public override string GetHelpPageName() => "consumed-rest-service";
    }
}
