/*
 * Builds the import mapping group of an action form, binding each control to the given import
 * mapping call through getter and setter lambdas. Which controls appear is decided when
 * CollectControls runs, from the selected mapping: content type, single-or-list choice, fallback
 * handling, parameter, range and commit. Some values are corrected on the call itself while
 * controls are collected, so collecting can change the model. The one piece of state kept between
 * collections remembers the single-object choice while a mapping without an entity message
 * definition forces it off.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Integration.MicroflowActions;
using Range = Zenranix.Modeler.Microflows.Actions.Range;

namespace Zenranix.Modeler.Integration.View
{
	public class ImportMappingCallFormPart
	{
		private readonly ImportMappingCall importMappingCall;

		private readonly bool showContentControls;

		/// <summary>
		/// Example: the choice is true and a non-entity mapping is picked, so true is stored here
		/// and the call is set to false. Picking an entity mapping later restores true and clears
		/// this field.
		/// </summary>
		private bool? previousForceSingleOccurrence;

		public string ContentTypeLabel { get; set; } = "Input content type";

		public string ForceSingleOccurrenceLabel { get; set; } = "The input contains";

		public ImportMappingCallFormPart(ImportMappingCall importMappingCall, bool showContentControls)
		{
			this.importMappingCall = importMappingCall;
			this.showContentControls = showContentControls;
		}

		public void CollectControls(IGroup group)
		{
			GroupBoxSpec grp = group.AddGroupBox("Import mapping");
			grp.AddIdentifierSelector<ImportMappingIdentifier, ImportMapping>(importMappingCall, "Mapping", SelectImportMapping).Get(() => importMappingCall.MappingId)
				.Set(delegate (ImportMappingIdentifier v)
				{
					importMappingCall.SetMappingId(v);
				});
			if (showContentControls)
			{
				CollectContentControls(grp);
			}
			ImportMapping mapping = importMappingCall.Mapping;
			if (mapping?.RootObjectHandlingBackupAllowOverride == true)
			{
				grp.AddRadioButtons("If no object was found", mapping.AllowedRootObjectHandlingBackupEnums, Utility.EnumUtil.GetCaption).Get(() => importMappingCall.ObjectHandlingBackup)
					.Set(delegate (ObjectHandlingBackupEnum v)
					{
						importMappingCall.ObjectHandlingBackup = v;
					});
			}
			// The combo box also shows when a name is set but the mapping takes no parameter, so
			// that name can be seen and cleared.
			if (ImportMappingHasParameter || !string.IsNullOrEmpty(importMappingCall.ParameterVariableName))
			{
				IList<string> allowedVariableNames = GetAllowedVariableNames();
				grp.AddComboBoxString("Parameter", allowedVariableNames).Get(() => importMappingCall.ParameterVariableName)
					.Set(delegate (string v)
					{
						importMappingCall.ParameterVariableName = v;
					});
			}
			// A range only applies when the mapping returns a list and the user has not asked for
			// a single object.
			if (importMappingCall.GetUnrangedReturnType().IsList && !importMappingCall.ForceSingleOccurrence)
			{
				Pointer<Range> rangePointer = PointerUtil.New(() => importMappingCall.Range, delegate (Range v)
				{
					importMappingCall.Range = v;
				});
				importMappingCall.Range.CollectRangeControls(grp, rangePointer, editable: true);
			}
			MappingDocument mappingDocument = importMappingCall.Mapping as MappingDocument;
			// A null mapping, or one that is not a MappingDocument, counts as not persistable, so
			// no commit choice is shown.
			if (mappingDocument?.Persistable ?? false)
			{
				grp.AddRadioButtonsEnum<CommitEnum>("&Commit").Get(() => importMappingCall.Commit)
					.Set(delegate (CommitEnum v)
					{
						importMappingCall.Commit = v;
					});
			}
		}

		private void CollectContentControls(IGroup mappingGroup)
		{
			List<ContentType> list = importMappingCall.Mapping?.AllowedContentTypes.ToList();
			// With two or more allowed types the user chooses. With exactly one, that type is
			// applied to the call and logged. With none, or no mapping, the content type is left
			// as is.
			if (list != null && list.Count() > 1)
			{
				mappingGroup.AddRadioButtonsEnum<ContentType>(ContentTypeLabel).Get(() => importMappingCall.ContentType)
					.Set(delegate (ContentType v)
					{
						importMappingCall.ContentType = v;
					});
			}
			else
			{
				// Casting to nullable makes an empty list yield null rather than the enum's
				// default value.
				ContentType? contentType = list?.Cast<ContentType?>().FirstOrDefault();
				if (contentType.HasValue && importMappingCall.ContentType != contentType.Value)
				{
					importMappingCall.ContentType = contentType.Value;
					Log.Info("This action now imports " + importMappingCall.ContentType.GetCaption());
				}
			}
			if (importMappingCall.Mapping?.MessageDefinition is EntityMessageDefinition)
			{
				mappingGroup.AddRadioButtonsBool(ForceSingleOccurrenceLabel, "An object", "A list").Get(() => importMappingCall.ForceSingleOccurrence)
					.Set(delegate (bool v)
					{
						importMappingCall.ForceSingleOccurrence = v;
					});
				if (previousForceSingleOccurrence.HasValue)
				{
					importMappingCall.ForceSingleOccurrence = previousForceSingleOccurrence.Value;
					previousForceSingleOccurrence = null;
				}
			}
			else
			{
				previousForceSingleOccurrence = importMappingCall.ForceSingleOccurrence;
				importMappingCall.ForceSingleOccurrence = false;
			}
		}

		private bool ImportMappingHasParameter
		{
			get
			{
				ImportMapping mapping = importMappingCall.Mapping;
				if (mapping == null)
				{
					return false;
				}
				return mapping.ParameterDataType.IsValue;
			}
		}

		private IList<string> GetAllowedVariableNames()
		{
			List<string> list = new List<string>();
			if (!ImportMappingHasParameter)
			{
				// Without a mapping parameter the only choices are the current name and empty,
				// which clears it.
				return new List<string>
				{
					importMappingCall.ParameterVariableName,
					string.Empty
				};
			}
			DataTypesList parameterDataTypes = importMappingCall.Mapping.ParameterDataTypes;
			foreach (Variable scopeVariable in importMappingCall.Container.Container.Container.ScopeVariables)
			{
				if (DataTypeUtil.CanBeUsedAs(scopeVariable.DataType, importMappingCall.Mapping, parameterDataTypes))
				{
					list.Add(scopeVariable.Name);
				}
			}
			// A current name that no longer matches any allowed variable is kept in the list so
			// the combo box can still show it.
			if (!list.Contains(importMappingCall.ParameterVariableName) && !string.IsNullOrEmpty(importMappingCall.ParameterVariableName))
			{
				list.Add(importMappingCall.ParameterVariableName);
			}
			return list;
		}

		private SelectorResult<ImportMapping> SelectImportMapping(ImportMapping importMapping)
		{
			return CommonSelectors.SelectDocument(importMappingCall, importMapping, allowNone: false, null, InitMapping);
		}

		private bool InitMapping(ImportMapping importMapping)
		{
			// Only when the call sits inside a web service call action does that action decide
			// whether the chosen mapping is accepted; elsewhere every mapping is accepted.
			if (importMappingCall.Container.Container is WebServiceCallAction webServiceCallAction)
			{
				return webServiceCallAction.InitMapping(importMapping);
			}
			return true;
		}
	}
}
