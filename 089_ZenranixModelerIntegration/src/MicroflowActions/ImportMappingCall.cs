/*
 * Holds the settings for one import mapping call inside a ResultHandling: the chosen mapping, the
 * parameter variable, a range, the content type, a forced single occurrence flag, and the object
 * handling and commit choices. Each setting sits in an UndoAware field that the constructor
 * creates with its default. The return type comes from the mapping's single root element and is
 * then narrowed by the range or by ForceSingleOccurrence. The result handling config and form part
 * read that type. Check validates the parameter against the mapping and the scope variables, then
 * hands over to the container's config and the range.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Storage;
using Range = Zenranix.Modeler.Microflows.Actions.Range;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.MicroflowActions
{
	[ModelClass("Microflows", "ImportMappingCall", OldQualifiedNames = new[] { "Microflows$ImportXmlImportMappingCall" })]
	public class ImportMappingCall : DocumentObject<ResultHandling>, IRangeContainer, IHasUsages
	{
		// Persisted as "ReturnValueMapping". It is null until a mapping is chosen, and Check does
		// nothing while it is null.
		private readonly UndoAware<ImportMappingIdentifier> _resultMappingId;
		// The empty string means no parameter; Check and CollectUsedVariables both treat "" as
		// unset.
		private readonly UndoAware<string> _parameterVariableName;
		// Starts as a ConstantRange owned by this call; GetReturnType asks it whether a list
		// result stays a list.
		private readonly UndoAware<Range> _range;
		private readonly UndoAware<ContentType> _contentType;
		private readonly UndoAware<bool> _forceSingleOccurrence;
		private readonly UndoAware<ObjectHandlingBackupEnum> _objectHandlingBackup;
		private readonly UndoAware<CommitEnum> _commit;

		public ImportMappingCall(ResultHandling container)
			: base(container)
		{
			// Defaults are no mapping, no parameter, a constant range, XML content, no forced
			// single occurrence, create objects, and commit.
			this._resultMappingId = new UndoAware<ImportMappingIdentifier>(this, null);
			this._parameterVariableName = new UndoAware<string>(this, "");
			this._range = new UndoAware<Range>(this, new ConstantRange(this));
			this._contentType = new UndoAware<ContentType>(this, ContentType.Xml);
			this._forceSingleOccurrence = new UndoAware<bool>(this, false);
			this._objectHandlingBackup = new UndoAware<ObjectHandlingBackupEnum>(this, ObjectHandlingBackupEnum.Create);
			this._commit = new UndoAware<CommitEnum>(this, CommitEnum.Yes);
		}

		[ModelProperty("ContentType", RetentionType.Default, SdkName = "contentType")]
		public ContentType ContentType
		{
			get { return _contentType.Value; }
			set { _contentType.Value = value; }
		}

		/// <summary>
		/// When set, a mapping whose root gives a list yields a single object.
		/// </summary>
		[ModelProperty("ForceSingleOccurrence", RetentionType.Default, SdkName = "forceSingleOccurrence")]
		public bool ForceSingleOccurrence
		{
			get { return _forceSingleOccurrence.Value; }
			set { _forceSingleOccurrence.Value = value; }
		}

		[ModelProperty("ObjectHandlingBackup", RetentionType.Default, SdkName = "objectHandlingBackup")]
		public ObjectHandlingBackupEnum ObjectHandlingBackup
		{
			get { return _objectHandlingBackup.Value; }
			set { _objectHandlingBackup.Value = value; }
		}

		[ModelProperty("Commit", RetentionType.Default, SdkName = "commit")]
		public CommitEnum Commit
		{
			get { return _commit.Value; }
			set { _commit.Value = value; }
		}

		/// <summary>
		/// Chooses the mapping and makes this call the one of its result handling.
		/// </summary>
		public void SetMappingId(ImportMappingIdentifier mappingId)
		{
			MappingId = mappingId;
			// Only reassigns when this call is not already the container's call, so an attached
			// call is not set again.
			if (Container.ImportMappingCall != this)
			{
				Container.ImportMappingCall = this;
			}
		}

		[ModelProperty("Range", RetentionType.OwnedNeverShrink)]
		public Range Range
		{
			get { return _range.Value; }
			set { _range.Value = value; }
		}

		public ImportMapping Mapping
		{
			get
			{
				// Resolved anew on every read, so it always follows the current MappingId.
				return this.MappingId.ApplyResolve(this);
			}
		}

		[ModelProperty("ReturnValueMapping", RetentionType.OwnedNeverShrink)]
		public ImportMappingIdentifier MappingId
		{
			get
			{
				return _resultMappingId.Value;
			}
			set
			{
				// Unlike the plain setters above, this change goes through UndoManager.PropDo as a
				// named undo step.
				UndoManager.PropDo(this, "return value mapping", () =>
				{
					_resultMappingId.Value = value;
				});
			}
		}

		[ModelProperty("ParameterVariableName", RetentionType.OwnedNeverShrink)]
		public string ParameterVariableName
		{
			get { return _parameterVariableName.Value; }
			set
			{
				UndoManager.PropDo(this, "return value mapping parameter variable name", () =>
				{
					_parameterVariableName.Value = value;
				});
			}
		}

		private ResultHandlingConfig Config { get { return Container.Config; } }

		// Renames both the parameter reference and any variables used inside the range.
		public void RenameVariable(string oldName, string newName)
		{
			if (ParameterVariableName == oldName)
			{
				ParameterVariableName = newName;
			}
			Range.RenameVariable(oldName, newName);
		}

		// Appends to the caller's list without clearing it; an empty parameter name adds nothing.
		public void CollectUsedVariables(List<string> result)
		{
			if (!string.IsNullOrEmpty(ParameterVariableName))
			{
				result.Add(ParameterVariableName);
			}
			result.AddRange(Range.GetUsedVariables());
		}

		void IHasUsages.CollectUsages(AddUsageCallback usages)
		{
			// Reports the referenced mapping as used by this call.
			usages(this, MappingId);
		}

		// Example: the single root is many of entity E, so the unranged type is List(E). A range
		// whose IsList is false, or ForceSingleOccurrence set, turns it into Object(E). A list
		// range without the flag keeps List(E), and non-list results pass through unchanged.
		public DataType GetReturnType()
		{
			var result = GetUnrangedReturnType();
			// A list result under a range that is not a list (e.g. first object), or with a forced
			// single occurrence, becomes a single
			// object of the same entity.
			return (ForceSingleOccurrence || !Range.IsList) && result.IsList ? DataType.Object(result.EntityId) : result;
		}

		// A type is known only when the mapping has exactly one root element that has an entity.
		// GetIsMany then picks List over Object. Zero or several roots, or a root without entity,
		// give Unknown.
		public DataType GetUnrangedReturnType()
		{
			var map = MappingId.ApplyResolve(this);
			if (map != null && map.Elements.Count == 1)
			{
				var entity = map.Elements[0].Entity;
				if (entity != null) {
					if (!map.Elements[0].GetIsMany())
						return DataType.Object(entity);
					else
						return DataType.List(entity);
				}
			}
			return DataType.Unknown;
		}

		public void Check(IProblems problems)
		{
			if (MappingId == null)
			{
				return;
			}
			ImportMapping mapping = MappingId.Resolve(this);
			// Storing in a variable needs exactly one root element, the same condition under which
			// GetUnrangedReturnType can give a type.
			if (Container.StoreInVariable && mapping.Elements.Count != 1)
			{
				problems.LegacyAddError("The result of an import mapping with zero or more than one root elements cannot be stored in a variable.").At(this);
			}
			// The parameter must be given exactly when the mapping declares one, and its variable
			// type must be usable as an object of the parameter entity.
			if (mapping.ParameterId != null)
			{
				if (ParameterVariableName == "")
				{
					problems.LegacyAddError("No parameter specified even though response mapping requires one.").At(this);
				}
				else
				{
					// Finds the scope variable named by ParameterVariableName to compare its type
					// with the mapping's parameter entity.
					Variable variable = Container.ScopeVariables.FirstOrDefault(v => v.Name == ParameterVariableName);
					if (!variable.DataType.CanBeUsedAs(this, DataType.Object(mapping.ParameterId)))
					{
						problems.LegacyAddError("Parameter for response mapping should be of type {0} but is of type {1}.", mapping.ParameterId, variable.DataType).At(this);
					}
				}
			}

			if (mapping.ParameterId == null && ParameterVariableName != "")
			{
				problems.LegacyAddError("Parameter specified even though response mapping has none.").At(this);
			}

			// Action-specific rules from the config run after the parameter checks, followed by
			// the range's own checks.
			Config.CheckImportMappingCall(problems, this);
			Range.Check(problems);
		}

		public IList<Variable> ScopeVariables
		{
			get { return Container.ScopeVariables; }
		}

		public IMicroflowExpressionContext CreateExpressionContext(params DataType[] expectedTypes)
		{
			// Expression contexts come from the microflow action two levels up, the container of
			// the ResultHandling.
			return Container.Container.CreateExpressionContext(expectedTypes);
		}

		// Always false for this range container.
		public bool UseOffset => false;
	}
}
