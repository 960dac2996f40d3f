/*
 * ImportMapping is the model document that maps XML schema elements onto domain entities. It holds
 * a schema reference, an optional parameter entity, a list of top-level mapping object elements
 * and two flags, all kept in undo-aware fields whose setters go through UndoManager. The root
 * schema element comes from the schema reference and is shared by checking, by base-type table
 * generation and by domain model generation. Check runs its steps in a fixed order and stops early
 * once the schema is missing or out of date, because the later steps need a resolvable root
 * element.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.Mutations.Entity;
using Zenranix.Modeler.LoadingClasses;
using Zenranix.Modeler.Integration.WebServices.Publish;
using Zenranix.Modeler.Integration.ImportMappings.MappingElements;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility.Settings;
using Zenranix.Modeler.Integration.Settings;
using Zenranix.Modeler.Projects;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.ImportMappings
{
    [ModelClass("ImportMappings", "ImportMapping")]
    public class ImportMapping : NamedDocument, IMappingElementContainer, IContextMenu, ICustomPropertiesProvider
    {
        /// <summary>
        /// Each field wraps its value in UndoAware or UndoAwareList tied to this document, and
        /// every change goes through UndoManager so that it can be undone.
        /// </summary>
        private readonly UndoAware<ImportMappingSchemaRef> _schemaRef;
        private readonly UndoAwareList<MappingObjectElement> elements;
        private readonly UndoAware<EntityIdentifier> _parameterId;
        private readonly UndoAware<bool> _useSubtransactionsForMicroflows;
        private readonly UndoAware<bool> _validateAgainstSchema;

        public ImportMapping(IFolder container, string name) : base(container, name)
        {
            _schemaRef = new UndoAware<ImportMappingSchemaRef>(this, null);
            elements = new UndoAwareList<MappingObjectElement>(this);
            _parameterId = new UndoAware<EntityIdentifier>(this, null);
            _useSubtransactionsForMicroflows = new UndoAware<bool>(this, false);
            _validateAgainstSchema = new UndoAware<bool>(this, false);
        }

        [UsedImplicitly]
        public ImportMapping(IFolder container) : this(container, "")
        {
        }

        public ImportMappingIdentifier Identifier
        {
            // Builds a new identifier on every call from the module's identifier and the current
            // Name, so the result follows renames.
            get { return new ImportMappingIdentifier(GetModule().Identifier, Name); }
        }

        [ModelProperty("SchemaRef", RetentionType.CountInTransactionLog)]
        public ImportMappingSchemaRef SchemaRef
        {
            get { return _schemaRef.Value; }
            set { UndoManager.PropDo(this, "schema source", () => { _schemaRef.Value = value; }); }
        }

        public Entity Parameter
        {
            // Resolves ParameterId against this document each time it is read.
            get { return ParameterId.ApplyResolve(this); }
        }

        [ModelProperty("Parameter", RetentionType.CountInTransactionLog)]
        public EntityIdentifier ParameterId
        {
            get { return _parameterId.Value; }
            set { UndoManager.PropDo(this, "parameter", () => { _parameterId.Value = value; }); }
        }

        [ModelProperty("UseSubtransactionsForMicroflows", RetentionType.CountInTransactionLog)]
        public bool UseSubtransactionsForMicroflows
        {
            get { return _useSubtransactionsForMicroflows.Value; }
            set
            {
                UndoManager.PropDo(this, "use subtransactions for microflows",
                    () => { _useSubtransactionsForMicroflows.Value = value; });
            }
        }

        [ModelProperty("ValidateAgainstSchema", RetentionType.CountInTransactionLog)]
        public bool ValidateAgainstSchema
        {
            get { return _validateAgainstSchema.Value; }
            set { UndoManager.PropDo(this, "validate against schema", () => { _validateAgainstSchema.Value = value; }); }
        }

        [ModelProperty("Elements", RetentionType.CountInTransactionLog)]
        protected UndoAwareList<MappingObjectElement> DbElements
        {
            get { return elements; }
        }

        public ReadOnlyList<MappingObjectElement> Elements
        {
            get { return elements.ReadOnly(); }
        }

        [ModelProperty("BaseTypeTable", RetentionType.NotInTransactionLog)]
        protected string BaseTypeTable
        {
            // Recomputed on every read by a new BaseTypeTableGenerator and never stored in a
            // field; it is empty when the schema is invalid or out of date.
            get { return new BaseTypeTableGenerator(this).Generate(); }
        }

        /// <summary>
        /// A plain auto-property, not undo-aware like the model properties above.
        /// </summary>
        public bool DisableWebService { set; get; }

        #region Actions

        public bool DoSelectElements()
        {
            bool result = false;
            // The dialog runs inside one undo action, and the method returns true only when the
            // user confirms with OK.
            UndoManager.Do(this, "select XSD elements", () =>
            {
                using (var form = new SelectXsdElementsForm(this))
                {
                    if (form.ShowDialog() == DialogResult.OK)
                        result = true;
                }
            });
            return result;
        }

        public void DoGenerateDomainModel(bool persistable)
        {
            // The whole generation runs as one global transaction; without a root element it only
            // shows an info message.
            ModelerCore.GlobalTransactionManager.Do("Generate domain model", () =>
                {
                    if (CanGenerateDomainModel())
                    {
                        GenerateDomainModel(null, persistable);
                        return;
                    }
                    Dialogs.Info("Please select elements before generating a domain model.");
                });
        }

        public bool CanGenerateDomainModel()
        {
            // A domain model can be generated only when the schema reference resolves to a root
            // element.
            bool result = GetRootElement() != null;
            return result;
        }

        public void GenerateDomainModel(ImageIdentifier imageId, bool persistable)
        {
            DomainModel domainModel = GetModule().DomainModel;
            Element rootElement = GetRootElement();
            if (rootElement == null)
                throw new InvalidOperationException();

            var generator = new ImportMappingDomainModelGenerator(rootElement, domainModel, imageId, persistable);
            // Each top-level element is generated with SystemEntityType.None, and positions are
            // set once, after all entities exist.
            foreach (var element in Elements)
            {
                generator.Generate(element, SystemEntityType.None);
            }

            generator.SetPositions();
        }

        #endregion Actions

        #region Internal methods

        internal void SetElements(IEnumerable<MappingObjectElement> newElements)
        {
            // Clearing and re-adding happen in one undo action, so replacing the element list
            // undoes in a single step.
            UndoManager.Do(this, "set elements of XML mapping", () =>
            {
                elements.Clear();
                elements.AddRange(newElements);
            });
        }

        internal MappingElement FindElementByPath(Integration.ExternalElements.ElementPath path)
        {
            // Searches each top-level element's subtree in list order and returns the first match,
            // or null.
            foreach (var element in Elements)
            {
                var candidate = element.FindElementByPath(path);
                if (candidate != null)
                    return candidate;
            }
            return null;
        }

        #endregion

        #region Overrides

        public override void CollectUsages(Usages usages)
        {
            if (SchemaRef != null)
                SchemaRef.CollectUsages(usages);
            // The parameter usage is added even when ParameterId is null.
            usages.AddUsage(this, ParameterId, "");
            
            foreach (var element in DbElements)
            {
                element.CollectUsages(usages);
            }
        }

        public override void Check(Problems problems)
        {
            base.Check(problems);

            // Problems with the schema reference itself end the check here, before the
            // schema-dependent steps below.
            if (SchemaRef != null && !SchemaRef.Check(problems))
                return;

            if (!HasValidSchema())
            {
                problems.AddError("No valid XML schema or web service operation selected.").At(this);
                return;
            }

            if (!CheckAgainstXsd())
            {
                problems.AddError("The XML schema has been changed. Please reselect the XSD elements.").At(this);
                return;
            }

            // The generated table is discarded; the generator runs only to collect paths that are
            // used with different types.
            BaseTypeTableGenerator generator = new BaseTypeTableGenerator(this);
            generator.Generate();
            foreach (string duplicatePath in generator.DuplicatePaths)
            {
                problems.AddError("An element with path '{0}' is used in the mapping more than once with different types. This is not supported.",
                    Integration.ExternalElements.ElementPath.FromString(duplicatePath)).At(this);
            }

            if (elements.Count == 0)
            {
                problems.AddWarning("Empty XML-to-domain mapping (no XSD elements selected).").At(this);
            }

            // This runs even after the empty-mapping warning; with no elements, IsEverythingMapped
            // returns true and no error is added.
            if (!IsEverythingMapped())
            {
                problems.AddError("Some XML elements have no mapping defined.").At(this);
            }
            foreach (MappingElement element in Elements)
            {
                element.Check(problems);
            }
        }

        /// <summary>
        /// Checks whether the XSD schema this mapping. This function does not perform
        /// checks on the mapping elements, it just checks whether the schema itself is correct.
        /// </summary>
        /// <returns>True when the schema is valid, false otherwise.</returns>
        public bool HasValidSchema()
        {
            return (SchemaRef != null && SchemaRef.HasValidSchema());
        }

        /// <summary>
        /// Reports only schema drift: without a valid schema it returns true, leaving that case to
        /// HasValidSchema, and with a valid schema it needs a root element and every top-level
        /// element to match it.
        /// </summary>
        public bool CheckAgainstXsd()
        {
            if (!HasValidSchema())
                return true;

            var root = GetRootElement();
            if (root == null)
                return false;

            foreach (MappingElement element in elements)
            {
                if (!element.CheckAgainstSchema(root))
                    return false;
            }
            return true;
        }

        internal Element GetRootElement()
        {
            if (SchemaRef == null)
                return null;

            return SchemaRef.GetRootElement();
        }

        private bool IsEverythingMapped()
        {
            foreach (var element in elements)
            {
                if (!element.IsEverythingMapped())
                    return false;
            }
            return true;
        }

        public override string GetHelpPageName()
        {
            return "XML-to-domain+Mappings";
        }

        #endregion

        #region Editor

        /// <summary>
        /// No extra context menu items are added for this document.
        /// </summary>
        public List<ToolStripItem> GetExtraContextMenuItems(TabbedEditorControl editor, System.Drawing.Point location)
        {
            return new List<ToolStripItem>();
        }

        public System.ComponentModel.ICustomTypeDescriptor GetCustomProperties()
        {
            // Shows this document in the property grid through ImportMappingPropertyGridSpec.
            return PropertiesControl.GetCustomTypeDescriptor(new ImportMappingPropertyGridSpec(this), this);
        }

        #endregion
    }
}
