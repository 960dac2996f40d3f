/*
 * An attribute of an entity in a domain model: it holds a name, a GUID, a type, documentation and
 * a value kind. Type, documentation and value sit in UndoAware holders, while name and GUID are
 * plain fields. The public constructor first sets up defaults through the private one, then
 * installs a given type. Changing the type resets a stored default to the new type's default and
 * notifies the domain model through RaiseApiChanged; Rename does the same on apply and on revert.
 * The identifier, capabilities and checks are all derived on demand from the owning entity.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DomainModels
{
    [UINameAttribute("Attribute")]
    [SelectableElement]
    [DebuggerDisplay("Attribute '{name}'")]
    [ModelClassAttribute("DomainModels", "Attribute", SdkName = "DomainModels$Attribute")]
    public sealed class Attr : DocumentObject<IEntity>, IAttr, IDocumentedObject, IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, Zenranix.ModelSDK.Structures.IElement, IIdentifiable, INamedObject, ICheckable, INamedDocumentObject
    {
        /// <summary>
        /// Chains to the private constructor first, so every attribute starts with a
        /// StringAttributeType, empty documentation and an empty StoredValue before any given type
        /// replaces the default type.
        /// </summary>
        public Attr(IEntity container, string name, IAttributeType type = null) : this(container)
        {
            // Assigns the field directly, so no name check, rename handling or change notification
            // happens here.
            this.name = name;
            if (type != null)
            {
                // The type swap and the default reset are passed as one delegate to
                // UndoManager.JustDo, and only when a type was given; with a null type the default
                // string type stays.
                UndoManager.JustDo(this, delegate ()
                {
                    TypeStorage = type;
                    type.Container = this;
                    // Runs after the type is set, because FixDefaultValue reads Type to choose the
                    // default.
                    FixDefaultValue();
                });
            }
        }

        [UINameProperty]
        public string FullName
        {
            get
            {
                // Text of the AttributeIdentifier, built from the entity identifier and the
                // current name.
                return Identifier.ToString();
            }
        }

        /// <summary>
        /// Backs the TypeRuntime model property, which returns the same object as TypeStorage.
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
                // Goes through TypeStorage, so a null value throws ArgumentNullException before
                // the default reset or the notification can run.
                TypeStorage = value;
                FixDefaultValue();
                // Container is the entity and its Container is the domain model, which receives
                // the change notification.
                Container.Container.RaiseApiChanged(false);
            }
        }

        /// <summary>
        /// Only a StoredValue carries a default, so calculated or mapped values are left untouched.
        /// Any default the user entered is overwritten by the type's GetDefaultDefaultValue result.
        /// </summary>
        private void FixDefaultValue()
        {
            if (Value is StoredValue storedValue)
            {
                storedValue.DefaultValue = Type.GetDefaultDefaultValue();
            }
        }

        public AttributeIdentifier Identifier
        {
            get
            {
                // Built fresh on each call from the current name, so the identifier follows a
                // rename.
                return new AttributeIdentifier(Container.Identifier, Name);
            }
        }

        public string NameAndType
        {
            get
            {
                // Combines the name with the type's ToString text in parentheses; ToString returns
                // this as well.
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

        public bool IsRemote => Container.IsRemote;

        public string RemoteName
        {
            get
            {
                // Returns an empty string for any value that is not a MappedValue.
                if (!(Value is MappedValue mappedValue))
                {
                    return "";
                }
                return mappedValue.GetRemoteName();
            }
        }

        public IAttributeCapabilities Capabilities
        {
            get
            {
                // Created on first access and cached; the capabilities object reads this
                // attribute's state each time it is queried, so the cached instance stays current.
                return capabilities ?? (capabilities = new AttributeCapabilities(this));
            }
        }

        /// <summary>
        /// Captures the old name before the call so that the revert delegate can restore it.
        /// Renamer gets the names of the entity's attributes from GetAttributes(true, true, false)
        /// and two delegates: one applies the new name and one restores the old one. Both delegates
        /// notify the domain model. The boolean result comes from Renamer.
        /// </summary>
        public bool Rename(ActionMode mode, string newName)
        {
            string oldName = Name;
            return new Renamer(this.GetProject(), null).Rename(mode, this, nameConfig, oldName, newName, Container.GetAttributes(true, true, false).ConvertAll((IAttr a) => a.Name), delegate ()
            {
                name = newName;
                Container.Container.RaiseApiChanged(false);
            }, delegate ()
            {
                name = oldName;
                Container.Container.RaiseApiChanged(false);
            }, null, true);
        }

        public bool HasValidationRule()
        {
            // Compares against the owning entity's validation rules by identifier, which includes
            // the current name.
            return Container.ValidationRules.Any((ValidationRule rule) => rule.AttributeId.Equals(Identifier));
        }

        public override string ToString()
        {
            return NameAndType;
        }

        public void Check(IProblems problems)
        {
            // Name rules come from the shared nameConfig, the same one Rename uses.
            ProblemsUtil.CheckName(problems, nameConfig, this, Name);
            // Auto-number and binary types add error CE0021 when the owning entity is not
            // persistable.
            if (!Container.Persistable && (Type is AutoNumberAttributeType || Type is BinaryAttributeType))
            {
                problems.AddError(ProblemDescriptions.CE0021__ATTRIBUTES_OF_TYPE_ARE_ONLY_SUPPORTED_IN_PERSISTABLE_ENTITIES(Description.Type(Type, false))).At(this);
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
            // Passes an empty string as the fallback for values that are not a StoredValue.
            return ObjectUtil.Apply(Value as StoredValue, (StoredValue sv) => sv.DefaultValue, "");
        }

        /// <summary>
        /// Has no effect when the value is not a StoredValue.
        /// </summary>
        public void SetDefaultValue(string value)
        {
            if (Value is StoredValue storedValue)
            {
                storedValue.DefaultValue = value;
            }
        }

        private Attr(IEntity container) : base(container)
        {
            name = "";
            // Every instance built here gets a new GUID; the Guid setter can replace it later.
            dataStorageGuid = Guid.NewGuid();
            _type = new UndoAware<IAttributeType>(this, new StringAttributeType(this, 200), false);
            _documentation = new UndoAware<string>(this, "", false);
            _value = new UndoAware<ValueType>(this, new StoredValue(this, ""), false);
        }

        [ModelPropertyAttribute("Name", RetentionType.IsIdentifier, SdkName = "name", IsPublic = true)]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                // Plain assignment with no rename handling or notification, unlike Rename.
                name = value;
            }
        }

        [ModelPropertyAttribute("GUID", RetentionType.IsIdentifier, SdkName = "dataStorageGuid", IsIdentifier = true)]
        public Guid Guid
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

        [ModelPropertyAttribute("NewType", RetentionType.Containment, SdkName = "type", IsPublic = true)]
        private IAttributeType TypeStorage
        {
            get
            {
                return _type.Value;
            }
            set
            {
                // A null type is rejected, so TypeStorage and Type never hold null once set
                // through here.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                _type.Value = value;
                // Sets the owner of the type to this attribute after storing it.
                value.Container = this;
            }
        }

        [ModelPropertyAttribute("Documentation", RetentionType.Containment, SdkName = "documentation")]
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

        [ModelPropertyAttribute("Value", RetentionType.IsIdentifier, SdkName = "value", IsPublic = true)]
        public ValueType Value
        {
            get
            {
                return _value.Value;
            }
            set
            {
                // Same rule as TypeStorage: null is rejected and the new value is given this
                // attribute as its container.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                _value.Value = value;
                value.Container = this;
            }
        }

        /// <summary>
        /// Exposes the same type object a second time under the "Type" model property with dynamic
        /// containment.
        /// </summary>
        [ModelPropertyAttribute("Type", RetentionType.DynamicContainment, SdkName = "typeRuntime")]
        private IAttributeType TypeRuntime => GetTypeRuntime();

        public override string GetHelpPageName()
        {
            return "attributes";
        }

        private IAttributeCapabilities capabilities;

        public const string DEFAULT_NAME = "";

        public const string DEFAULT_DOCUMENTATION = "";

        private string name;

        private Guid dataStorageGuid;

        private readonly UndoAware<IAttributeType> _type;

        private readonly UndoAware<string> _documentation;

        private readonly UndoAware<ValueType> _value;

        /// <summary>
        /// Shared by all attributes and used by both Rename and Check.
        /// </summary>
        private static readonly NameConfig nameConfig = NameConfig.StrictMaxLength255;
    }
}
