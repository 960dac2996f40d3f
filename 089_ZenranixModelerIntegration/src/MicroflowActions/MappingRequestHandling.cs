/*
 * Stores a request header or body as a reference to a domain-to-XML export mapping, an optional
 * variable passed to that mapping, and the content type it produces. All three values live in
 * undo-aware wrappers, defaulting to no mapping, an empty variable name and XML. Check validates
 * the mapping against the call's operation and then the variable against the mapping's parameter.
 * Renaming and variable-usage collection involve only the variable name, while the model usage
 * report points at the mapping reference.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.Integration.MicroflowActions
{
	// Request header or body created with a domain-to-XML mapping
	[ModelClass("Microflows", "MappingRequestHandling")]
	public class MappingRequestHandling : RequestHandling, IHasUsages
	{
		private readonly UndoAware<ExportMappingIdentifier> mappingId;

		private readonly UndoAware<string> mappingVariableName;

		private readonly UndoAware<ContentType> contentType;

		[ModelProperty("ContentType", RetentionType.Default, SdkName = "contentType")]
		public ContentType ContentType
		{
			get { return contentType.Value; }
			set { contentType.Value = value; }
		}

		/// <summary>
		/// The content type the mapping produces; null while no mapping is chosen.
		/// </summary>
		public ContentType? MappedContentType => MappingId == null ? null : ContentType;

		[ModelProperty("MappingVariableName")]
        public string MappingVariableName
        {
            get { return mappingVariableName.Value; }
            set { mappingVariableName.Value = value; }
        }

        public ExportMapping Mapping
        {
            // Only the identifier is stored; the getter resolves it to a mapping on every read.
            get { return MappingId.ApplyResolve(this); }
            set { MappingId = value.Apply(v => v.Identifier); }
        }

        [ModelProperty("MappingId")]
		public ExportMappingIdentifier MappingId
        {
            get { return mappingId.Value; }
            set { mappingId.Value = value; }
        }
        public MappingRequestHandling(MicroflowAction container)
			: base(container)
		{
			this.mappingId = new UndoAware<ExportMappingIdentifier>(this, null);
			this.mappingVariableName = new UndoAware<string>(this, "");
			this.contentType = new UndoAware<ContentType>(this, ContentType.Xml);
		}

        public override void PostProcess()
		{
		}

		void IHasUsages.CollectUsages(AddUsageCallback usages)
		{
			usages(this, MappingId, "");
		}

		/// <summary>
		/// Checks are skipped when the web service call's operation cannot be found.
		/// </summary>
		public override void Check(IProblems problems)
		{
			IOperationInfo operation2 = OperationInfo;
			bool isHeader = IsSoapHeader;
			// For containers other than a web service call, a missing operation does not stop the
			// checks; the mapping is still checked, just without the operation comparison.
			if (Container is WebServiceCallAction && operation2 == null)
			{
				return;
			}
			// The label, such as "Request body", serves as the error location and, lowercased,
			// inside the mismatch message.
			string arg = "Request " + (isHeader ? "header" : "body");
			if (MappingId == null)
			{
				problems.LegacyAddError("No domain-to-XML mapping specified.").At(this, arg);
				return;
			}
			ExportMapping exportMapping = MappingId.Resolve<ExportMapping>(this);
			// The branches are checked in order: a mapping that does not fit the operation is
			// reported first, and only a fitting mapping has its parameter checked.
			if (operation2 != null && !exportMapping.CanBeUsedFor(operation2, isHeader))
			{
				problems.LegacyAddError("{0} should map the {1} of the web service.", Description.TypeAndName(exportMapping), arg.ToLowerInvariant()).At(this, arg)
					.At(exportMapping);
			}
			else if (exportMapping.HasParameter)
			{
				if (MappingVariableName == "")
				{
					problems.LegacyAddError("No domain-to-XML mapping parameter specified.").At(this, arg);
					return;
				}
				// The variable is looked up by name among the scope variables visible to the
				// action.
				Variable variable = ScopeVariables.FirstOrDefault((Variable v) => v.Name == MappingVariableName);
				if (!variable.DataType.CanBeUsedAs(this, exportMapping.ParameterDataTypes))
				{
					problems.LegacyAddError("Parameter of domain-to-XML mapping should be of type {0}, but is of type {1}.", exportMapping.ParameterDataTypes, variable.DataType).At(this, arg);
				}
			}
			else if (MappingVariableName != "")
			{
				// This is the reverse case: a variable name is set although the chosen mapping
				// takes no parameter.
				problems.LegacyAddError("Domain-to-XML mapping parameter specified even though it has no parameter.").At(this, arg);
			}
		}

		public override void RenameVariable(string oldName, string newName)
		{
			// Only an exact match on the name is renamed; other names are left untouched.
			if (MappingVariableName == oldName)
			{
				MappingVariableName = newName;
			}
		}

		public override void CollectVariableUsages(List<string> usages)
		{
			// An empty name means no variable is passed, so nothing is reported.
			if (MappingVariableName != "")
			{
				usages.Add(MappingVariableName);
			}
		}

		public void RegisterGoToContextMenuItems(TaskRegistry registry, string headerOrBody)
		{
			if (MappingId != null)
			{
				// The entry is enabled only when the mapping resolves; otherwise it shows "No
				// mapping selected".
				registry.RegisterAction("For " + headerOrBody, () => Mapping.Edit(), null, Result.Conditional(Mapping != null, "No mapping selected"));
			}
		}
	}
}
