/*
 * Holds one argument of an import mapping's microflow call: the microflow parameter it fills and
 * the XML element path that supplies the value. Changes to the path go through UndoManager, but
 * the parameter id is a plain field. Check works out the type of the value from one of three
 * sources and reports a problem when that fails or when the type does not fit the parameter. The
 * sources are the mapping's own parameter, the parent object element's entity, or a sibling value
 * element, through its converter if it has one.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using System;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("ImportMappings", "MicroflowCallParameterMapping")]
	public class ImportMicroflowCallParameterMapping : DocumentObject<ImportMicroflowCall>, IHasUsages
	{
		#region Class members

		private MicroflowParameterIdentifier parameterId;
		/// <summary>
		/// Wrapped so that changes to the path are tracked by the undo system; see the
		/// ValueElementPath setter.
		/// </summary>
		private readonly UndoAware<ElementPath> valueElementPath;

		#endregion

		#region Constructors

		public ImportMicroflowCallParameterMapping(ImportMicroflowCall container, MicroflowParameterIdentifier parameterId, ElementPath valueElementPath)
			: base(container)
		{
			this.parameterId = parameterId;
			this.valueElementPath = new UndoAware<ElementPath>(this, valueElementPath);
		}

		/// <summary>
		/// Chains to the main constructor with a null parameter id and an empty path.
		/// </summary>
		[UsedImplicitly]
		// ReSharper disable once UnusedMember.Local
		private ImportMicroflowCallParameterMapping(ImportMicroflowCall container)
			: this(container, null, new ElementPath())
		{
		}

		#endregion

		#region Properties

		[ModelProperty("Parameter", RetentionType.MxId)]
		public MicroflowParameterIdentifier ParameterId
		{
			get { return parameterId; }
			// Assignments here are not routed through UndoManager, unlike ValueElementPath.
			set { parameterId = value; }
		}

		[ModelProperty("ValueElementPath")]
		public ElementPath ValueElementPath
		{
			get
			{
				return valueElementPath.Value;
			}
			set
			{
				// Records the change as one undoable step labelled with the property description.
				UndoManager.PropDo(this, "value element path",
					delegate { valueElementPath.Value = value; });
			}
		}

		#endregion

		/// <summary>
		/// Uses the same stored name as ValueElementPath but is DbOnly. A path whose last step is
		/// named DefaultContentName is persisted without that step, and any other path is persisted
		/// unchanged.
		/// </summary>
		[ModelProperty("ValueElementPath", RetentionType.DbOnly)]
		public ElementPath DbValueElementPath
		{
			get
			{
				if (ValueElementPath.LastStep.QualifiedElementName.Name == Modeler.Integration.Resources.DefaultContentName)
				{
					return ValueElementPath.RemoveLastStep();
				}

				return ValueElementPath;
			}
		}

		#region Overrides

		void IHasUsages.CollectUsages(AddUsageCallback usages)
		{
			usages(this, parameterId, "");
		}

		#endregion

		#region Checking

		internal void Check(Problems problems)
		{
			// Resolved up front because the error messages below need the parameter name.
			IMicroflowParameter parameter = IdentifierUtil.Resolve(parameterId, this);

			if (ValueElementPath.IsEmpty)
			{
				problems.AddError(
					"Missing value element for parameter '{0}' in object handling microflow.",
					parameter.Name).At(this);
				return;
			}

			// Stays Unknown when a special path cannot be resolved, and the type check at the end
			// still runs with it.
			DataType actualType = DataType.Unknown;
			if (ValueElementPath.Is(new System.Xml.XmlQualifiedName("(parameter)"), new System.Xml.XmlQualifiedName("")))
			{
				var mappingElement = (ImportMapping) GetDocument();
				if (mappingElement.ParameterId == null)
				{
					problems.AddError(
						"XML parameter is used in object handling microflow while the mapping does not specify one.").
						At(this);
				}
				else
				{
					actualType = DataType.Object(mappingElement.ParameterId, this);
				}
			}
			else if (ValueElementPath.Is(new System.Xml.XmlQualifiedName("(parent)"), new System.Xml.XmlQualifiedName("")))
			{
				// When the object three levels up is the mapping itself, this object element is a
				// root and has no parent.
				if (Container.Container.Container is ImportMapping)
				{
					problems.AddError(
						"XML parent is used in object handling microflow while this object element is a root element in the mapping.").
						At(this);
				}
				else
				{
					var objectElement = (ImportMappingObjectElement)Container.Container.Container;
					if (objectElement.EntityId != null)
					{
						actualType = DataType.Object(objectElement.EntityId, this);
					}
				}
			}
			else
			{
				// Searches the value elements beside the call for one with an equal path; with no
				// match the check stops, since there is no type to compare.
				var element = Container.Container.GetChildren<ImportMappingValueElement>().Find(
					delegate(ImportMappingValueElement ve) { return ve.Path == ValueElementPath; });
				if (element == null)
				{
					problems.AddError(
						"Unknown value element '{0}' selected for parameter '{1}' of object handling microflow.",
						ValueElementPath.LastStep.QualifiedElementName.Name, parameter.Name).At(this);
					return;
				}

				actualType = element.XmlType;
				// A converter changes the value before the microflow gets it, so the converter's
				// return type replaces the XML type.
				if (element.ConverterId != null)
				{
					actualType = IdentifierUtil.Resolve(element.ConverterId, this).ReturnType;
				}
			}
			if (!ImportMappingElement.CheckType(actualType, parameter.Type))
			{
				problems.AddError(
					"Argument of parameter '{0}' should be of type {1}, but is of type {2}.",
					parameter.Name, parameter.Type, actualType).At(this);
			}
		}

		#endregion
	}
}
