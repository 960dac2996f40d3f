/*
 * Links one parameter of the microflow called by a MicroflowCall to the element path that supplies
 * its argument. The path sits in an UndoAware wrapper and changes through UndoManager so they can
 * be undone, while the parameter identifier is a plain field. DbValueElementPath gives a
 * database-only form of the path that drops a trailing default-content step. CollectUsages records
 * the parameter reference, and Check derives the argument's type from one of three path kinds and
 * reports mismatches as problems.
 */
using System.Xml;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Serialization;
using Zenranix.Modeler.Integration.ExternalElements;
using Zenranix.Modeler.Integration.ImportMappings.MappingElements;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.ImportMappings {
	[ModelClass("ImportMappings", "MicroflowCallParameterMapping")]
	public class MicroflowCallParameterMapping : DocumentObject<MicroflowCall> {
		private MicroflowParameterIdentifier parameterId;
		private readonly UndoAware<ElementPath> valueElementPath;

		public MicroflowCallParameterMapping(MicroflowCall container, MicroflowParameterIdentifier parameterId, ElementPath valueElementPath) : base(container) {
			this.parameterId = parameterId;
			this.valueElementPath = new UndoAware<ElementPath>(this, valueElementPath);
		}

		/// <summary>
		/// Starts with no parameter and an empty path.
		/// </summary>
		[UsedImplicitly]
		private MicroflowCallParameterMapping(MicroflowCall container) : this(container, null, new ElementPath()) { }


		[ModelProperty("Parameter", RetentionType.Normal)]
		public MicroflowParameterIdentifier ParameterId { get { return parameterId; } set { parameterId = value; } }

		[ModelProperty("ValueElementPath", RetentionType.Storable)]
		public ElementPath ValueElementPath { get { return valueElementPath.Value; } set { UndoManager.PropDo(this, "value element path", () => valueElementPath.Value = value); } }

        /// <summary>
        /// Shares the "ValueElementPath" model name with the stored property, but with
        /// database-only retention.
        /// </summary>
        [ModelProperty("ValueElementPath", RetentionType.OnlyDatabase)]
        public ElementPath DbValueElementPath {
            get {
                // For example, a path ending in the default content step is reported as its parent
                // path.
                if (ValueElementPath.LastStep.QualifiedElementName.Name == Resources.DefaultContentName) {
                    return ValueElementPath.RemoveLastStep();
                }
                return ValueElementPath;
            }
        }
		


		internal void CollectUsages(Usages usages) {
			usages.AddUsage(this, ParameterId, "");
		}

		/// <summary>
		/// Resolves the parameter first, because every error message names it.
		/// </summary>
		internal void Check(Problems problems) {
			// Retrieve argument to check agains
			MicroflowParameter parameter = ParameterId.Resolve(this);

			// Check for validity of parameter mapping
			if (ValueElementPath.IsEmpty) {
				// Stops here because no type can be derived from an empty path.
				problems.AddError("Missing value element for parameter '{0}' in object handling microflow.", parameter.Name).At(this);
				return;
			}

			// Determine type of value element
			DataType valueElementType = DataType.Unknown;
			// The "(parameter)" path takes the mapping's parameter entity as an object type.
			if (ValueElementPath.Is(new XmlQualifiedName("(parameter)"), new XmlQualifiedName(""))) {
				// XML Parameter
				ImportMapping mapping = (ImportMapping)GetDocument();
				if (mapping.ParameterId == null) {
					problems.AddError("XML parameter is used in object handling microflow while the mapping does not specify one.").At(this);
				} else {
					valueElementType = DataType.Object(mapping.ParameterId, this);
				}
			} else if (ValueElementPath.Is(new XmlQualifiedName("(parent)"), new XmlQualifiedName(""))) {
				// Container Element
				if (Container.Container.Container is ImportMapping) {
					// The "(parent)" path is an error when the grandparent container is the
					// ImportMapping itself. Otherwise it uses the parent object element's entity,
					// and if that entity is null the type stays Unknown.
					problems.AddError("XML parent is used in object handling microflow while this object element is a root element in the mapping.").At(this);
				} else {
					MappingObjectElement parent = (MappingObjectElement)Container.Container.Container;
					if (parent.EntityId != null) {
						valueElementType = DataType.Object(parent.EntityId, this);
					}
				}
			} else {					
				// Value Element
                MappingValueElement matchingValueElement = Container.Container.GetChildren<MappingValueElement>().Find(delegate(MappingValueElement ve) { return ve.Path == ValueElementPath; });
				// Any other path must equal the path of a value element among the siblings in
				// Container.Container.
				if (matchingValueElement == null) {
					problems.AddError("Unknown value element '{0}' selected for parameter '{1}' of object handling microflow.", ValueElementPath.LastStep.QualifiedElementName.Name, parameter.Name).At(this);
					return;
				}
				valueElementType = matchingValueElement.XmlType;
				// A converter's return type replaces the XML type. An unresolved converter ends
				// the check without a type error.
				if (matchingValueElement.ConverterId != null) {
					var converter = matchingValueElement.ConverterId.Resolve(this);
					if (converter == null)
						return;
					valueElementType = converter.ReturnType;
				}
			}

			// Check whether value result type matches the type of the parameter
			if (!MappingElement.CheckType(valueElementType, parameter.Type)) {
				// Reached only when a value type was derived or left Unknown;
				// MappingElement.CheckType decides compatibility.
				problems.AddError("Argument of parameter '{0}' should be of type {1}, but is of type {2}.", parameter.Name, parameter.Type, valueElementType).At(this);
			}
		}
	}
}
