/*
 * Models an entity attribute: its name, GUID, type, value kind (stored, calculated or mapped),
 * documentation and export level. Type, documentation, value and export level live in UndoAware
 * holders, while name and GUID are plain fields. Assigning a type or value makes this attribute
 * its container, and a new type resets any stored default. The export level counts only inside a
 * protected module and reads as Hidden elsewhere. Check reports problems with the name, with type
 * use in non-persistable entities and with protected-module rules.
 */
using Zenranix.Common;
using Zenranix.ModelSDK.Structures;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.ProtectedModules;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using System;
using System.Diagnostics;
using System.Linq;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.DomainModels
{
	[DebuggerDisplay("Attribute '{name}'")]
	[UIName("Attribute")]
	[SelectableElement]
	[ModelClass("DomainModels", "Attribute", SdkName = "DomainModels$Attribute")]
	public sealed class Attr : DocumentObject<IEntity>, IAttr, IDocumentedObject, IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, IElement, IIdentifiable, INamedObject, IHasExportLevel, ICheckable, IRenameableObject, INamedDocumentObject
	{
		[UINameProperty]
		public string FullName
		{
			get
			{
				return Identifier.ToString();
			}
		}

		/// <summary>
		/// Backs the runtime-retained TypeRuntime property; it returns the same object as Type.
		/// </summary>
		private IAttributeType GetTypeRuntime()
		{
			return TypeStorage;
		}

		public IAttributeType Type
		{
			get
			{
				return TypeStorage;
			}
			set
			{
				// A default written for the old type would otherwise stay, so FixDefaultValue
				// replaces it with the new type's default.
				TypeStorage = value;
				FixDefaultValue();
			}
		}

		public ExportLevel ExportLevel
		{
			get
			{
				// The stored level is returned only in a protected module whose container is not
				// Hidden. Example: protected module, entity Hidden, stored API gives Hidden. A
				// null module also gives Hidden.
				if (GetModule()?.ModuleSettings.ExportLevel == ModuleExportLevel.Protected)
				{
					IHasExportLevel? hasExportLevel = Container;
					if (hasExportLevel == null || hasExportLevel.ExportLevel != ExportLevel.Hidden)
					{
						return ExportLevelStorage;
					}
				}
				return ExportLevel.Hidden;
			}
			set
			{
				// Raising the attribute to API also lifts a Hidden container to API. Without this,
				// the getter would keep returning Hidden.
				if (value == ExportLevel.API && ((IHasExportLevel)Container)?.ExportLevel == ExportLevel.Hidden)
				{
					Container.ExportLevel = value;
				}
				ExportLevelStorage = value;
			}
		}

		private void FixDefaultValue()
		{
			// Only a StoredValue carries a default to reset; calculated and mapped values are left
			// unchanged.
			StoredValue? storedValue = Value as StoredValue;
			if (storedValue != null)
			{
				storedValue.DefaultValue = Type.GetDefaultDefaultValue();
			}
		}

		public AttributeIdentifier Identifier
		{
			get
			{
				// Built anew on each read from the container's identifier and the current name, so
				// a rename changes it.
				return new AttributeIdentifier(Container.Identifier, Name);
			}
		}

		public string NameAndType
		{
			get
			{
				return $"{Name} ({Type})";
			}
		}

		public bool IsCalculated
		{
			get
			{
				return Value is CalculatedValue;
			}
		}

		public EnumerationIdentifier EnumerationId
		{
			get
			{
				return (Type as EnumerationAttributeType)?.EnumerationId;
			}
		}

		public System.Collections.Generic.IEnumerable<IEnumerationValue> GetEnumerationValues()
		{
			return (Type as EnumerationAttributeType)?.GetEnumerationValues() ?? Enumerable.Empty<IEnumerationValue>();
		}

		public Zenranix.Modeler.Microflows.IMicroflow GetValueMicroflow()
		{
			return (Value as CalculatedValue)?.Microflow;
		}

		public bool IsRemote
		{
			get
			{
				return Container.IsRemote;
			}
		}

		public string RemoteName
		{
			get
			{
				MappedValue? mappedValue = Value as MappedValue;
				if (mappedValue == null)
				{
					return string.Empty;
				}
				return mappedValue.GetRemoteName();
			}
		}

		public IAttributeCapabilities Capabilities
		{
			get
			{
				IAttributeCapabilities attributeCapabilities;
				if ((attributeCapabilities = capabilities) == null)
				{
					// Created on first access and cached in the capabilities field.
					attributeCapabilities = (capabilities = new AttributeCapabilities(this));
				}
				return attributeCapabilities;
			}
		}

		public bool Rename(IRenamer renamer, ActionMode mode, string newName, bool confirm = true)
		{
			string oldName = Name;
			// Gives the renamer the names from the container's GetAttributes call, plus two
			// delegates: one sets the name field and the other restores the old name.
			return renamer.Rename(GetProject(), mode, this, nameConfig, oldName, newName, Container.GetAttributes(true, true, false).ConvertAll((IAttr a) => a.Name), delegate
			{
				name = newName;
			}, delegate
			{
				name = oldName;
			}, null, confirm, true);
		}

		public bool ObsoleteRename(ActionMode mode, string newName, bool confirm = true)
		{
			// Same as Rename, but the renamer comes from the service locator instead of the
			// caller.
			return Rename(DIContainer.ServiceLocator.ObsoleteResolve<IRenamer>(), mode, newName, confirm);
		}

		void IRenameableObject.UnsafeRename(string newName)
		{
			// Writes the field directly and skips the renamer and its name checks.
			name = newName;
		}

		public bool HasValidationRule()
		{
			// Each rule's AttributeId is compared with an identifier built from the current name.
			return Container.ValidationRules.Any((ValidationRule rule) => rule.AttributeId.Equals(Identifier));
		}

		public override string ToString()
		{
			return NameAndType;
		}

		public void Check(IProblems problems)
		{
			problems.CheckName(nameConfig, this, Name);
			// Auto-number and binary types are reported as errors when the owning entity is not
			// persistable.
			if (!Container.Persistable && (Type is AutoNumberAttributeType || Type is BinaryAttributeType))
			{
				problems.AddError(ProblemDescriptions.CE0021__ATTRIBUTES_OF_TYPE_ARE_ONLY_SUPPORTED_IN_PERSISTABLE_ENTITIES(Description.Type(Type, false))).At(this);
			}
			if (GetModule().ModuleSettings.ExportLevel == ModuleExportLevel.Protected)
			{
				CheckProtectedModuleRequirements(problems);
			}
		}

		private void CheckProtectedModuleRequirements(IProblems problems)
		{
			// Only an API-level attribute of enumeration type is checked, and only to confirm that
			// the resolved enumeration is public.
			if (ExportLevel == ExportLevel.API)
			{
				EnumerationAttributeType? enumerationAttributeType = Type as EnumerationAttributeType;
				if (enumerationAttributeType != null)
				{
					ProtectedModuleCheckUtil.CheckTargetIsPublic(problems, this, enumerationAttributeType.EnumerationId.Resolve<IEnumeration>(this));
				}
			}
		}

		Identifier IIdentifiable.Identifier
		{
			get
			{
				return Identifier;
			}
		}

		[PublicAPI]
		public string GetDefaultValue()
		{
			// Lookup order is stored default, then mapped default; a calculated value has no
			// default and yields an empty string.
			StoredValue? storedValue = Value as StoredValue;
			if (storedValue != null)
			{
				return storedValue.DefaultValue;
			}
			MappedValue? mappedValue = Value as MappedValue;
			if (mappedValue == null)
			{
				return string.Empty;
			}
			return mappedValue.DefaultValue;
		}

		public void SetDefaultValue(string value)
		{
			StoredValue? storedValue = Value as StoredValue;
			if (storedValue != null)
			{
				// For mapped or calculated values the call does nothing.
				storedValue.DefaultValue = value;
			}
		}

		private Attr(IEntity container) : base(container)
		{
			name = string.Empty;
			dataStorageGuid = Guid.NewGuid();
			// A new attribute starts as a string type of length 200 with an empty stored value,
			// empty documentation and Hidden export.
			_type = new UndoAware<IAttributeType>(this, new StringAttributeType(this, 200));
			_documentation = new UndoAware<string>(this, string.Empty);
			_value = new UndoAware<ValueType>(this, new StoredValue(this, string.Empty));
			_exportLevel = new UndoAware<ExportLevel>(this, ExportLevel.Hidden);
		}

		public Attr(IEntity container, string name, IAttributeType? type = null, ExportLevel exportLevel = ExportLevel.Hidden) : this(container)
		{
			this.name = name;
			// When no type is passed, the string type from the private constructor stays in place.
			if (type != null)
			{
				UndoManager.JustDo(this, delegate
				{
					TypeStorage = type;
					type.Container = this;
					FixDefaultValue();
				});
			}
			UndoManager.JustDo(this, () => ExportLevelStorage = exportLevel);
		}

		[ModelProperty("Name", RetentionType.Normal, SdkName = "name", IsPublic = true)]
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		[ModelProperty("GUID", RetentionType.Normal, SdkName = "dataStorageGuid", IsIdentifier = true)]
		public Guid DataStorageGuid
		{
			get
			{
				return dataStorageGuid;
			}
			set
			{
				dataStorageGuid = value;
			}
		}

		[ModelProperty("NewType", RetentionType.Full, SdkName = "type", IsPublic = true)]
		private IAttributeType TypeStorage
		{
			get
			{
				return _type.Value;
			}
			set
			{
				// Null is rejected; an accepted type gets this attribute as its container.
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				_type.Value = value;
				value.Container = this;
			}
		}

		[ModelProperty("Documentation", RetentionType.Full, SdkName = "documentation", IsPublic = true)]
		public string Documentation
		{
			get
			{
				return _documentation.Value;
			}
			set
			{
				_documentation.Value = value;
			}
		}

		[ModelProperty("Value", RetentionType.Normal, SdkName = "value", IsPublic = true)]
		public ValueType Value
		{
			get
			{
				return _value.Value;
			}
			set
			{
				// Like TypeStorage, this refuses null and takes ownership of the new value.
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				_value.Value = value;
				value.Container = this;
			}
		}

		[ModelProperty("Type", RetentionType.Runtime, SdkName = "typeRuntime")]
		private IAttributeType TypeRuntime
		{
			get
			{
				return GetTypeRuntime();
			}
		}

		[ModelProperty("ExportLevel", RetentionType.Full, SdkName = "exportLevel")]
		private ExportLevel ExportLevelStorage
		{
			get
			{
				return _exportLevel.Value;
			}
			set
			{
				_exportLevel.Value = value;
			}
		}

		public override string GetHelpPageName()
		{
			return "attributes";
		}

		public const string DEFAULT_NAME = "";

		public const string DEFAULT_DOCUMENTATION = "";

		public const ExportLevel DEFAULT_EXPORT_LEVEL = ExportLevel.Hidden;

		/// <summary>
		/// Both Check and Rename apply these name rules.
		/// </summary>
		private static readonly NameConfig nameConfig = NameConfig.StrictMaxLength255;

		private IAttributeCapabilities? capabilities;

		private string name;

		private Guid dataStorageGuid;

		private readonly UndoAware<IAttributeType> _type;

		private readonly UndoAware<string> _documentation;

		private readonly UndoAware<ValueType> _value;

		private readonly UndoAware<ExportLevel> _exportLevel;
	}
}
