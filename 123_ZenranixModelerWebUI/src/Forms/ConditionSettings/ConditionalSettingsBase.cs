using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Pages;

namespace Zenranix.Modeler.WebUI.Forms.ConditionSettings
{
    /// <summary>
    /// A condition on an element: either the value of an attribute of the context object (with
    /// the values for which it holds, Conditions) or an expression.
    /// </summary>
    [ModelClass("Forms", "ConditionalSettings", SdkName = "Pages$ConditionalSettings")]
    public abstract class ConditionalSettings : DocumentObject<IDocumentObject>, IConditionalSettings, IConditionsContainer, ICheckable
    {
        private readonly UndoAware<AttributeIdentifier> _attributeId;
        private readonly UndoAwareList<Condition> conditions;
        private readonly UndoAware<MicroflowExpression> _expression;

        protected ConditionalSettings(IDocumentObject container, AttributeIdentifier attributeId) : base(container)
        {
            _attributeId = new UndoAware<AttributeIdentifier>(this, attributeId);
            conditions = new UndoAwareList<Condition>(this);
            _expression = new UndoAware<MicroflowExpression>(this, null);
        }

        [ModelProperty("Attribute", RetentionType.Model, SdkName = "attribute", Optional = true)]
        public AttributeIdentifier AttributeId
        {
            get { return _attributeId.Value; }
            set { _attributeId.Value = value; }
        }

        [CanBeNull]
        public IAttr Attribute => AttributeId.ApplyResolve(this);

        [ModelProperty("Conditions", RetentionType.Owned, SdkName = "conditions")]
        public IList<Condition> Conditions => conditions;

        public Identifier<IEnumeration> EnumId => (Attribute?.Type as EnumerationAttributeType)?.EnumerationId;

        [ModelProperty("Expression", RetentionType.Persistent, SdkName = "expression", Optional = true)]
        public MicroflowExpression Expression
        {
            get { return _expression.Value; }
            set { _expression.Value = value; }
        }

        public abstract string ConditionType { get; }

        public LocalizableString ConditionDescription
        {
            get
            {
                if (Expression != null)
                    return Localizations.NotI18n(Expression.ToString());
                if (AttributeId != null)
                    return Localizations.I18n("Attribute '{0}'", AttributeId.Name);
                return Localizations.I18n("(none)");
            }
        }

        /// <summary>
        /// The condition as one expression: the expression itself, or "$currentObject/Attribute =
        /// value or ..." for the attribute values for which the condition holds.
        /// </summary>
        [CanBeNull]
        public MicroflowExpression ComputedExpression
        {
            get
            {
                if (Expression != null)
                    return Expression;
                if (AttributeId == null)
                    return null;
                var values = conditions.Where(condition => condition.EditableVisible).Select(condition => ToExpressionValue(condition.AttributeValue)).ToList();
                if (values.Count == 0)
                    return MicroflowExpression.FromString("false");
                var attribute = "$currentObject/" + AttributeId.Name;
                return MicroflowExpression.FromString(string.Join(" or ", values.Select(value => attribute + " = " + value)));
            }
        }

        private string ToExpressionValue(string attributeValue)
        {
            if (EnumId != null)
                return EnumId.ToString() + "." + attributeValue;
            return attributeValue == "true" || attributeValue == "false" ? attributeValue : "'" + attributeValue.Replace("'", "''") + "'";
        }

        public IDocumentObject GetVariableScope() => Container;

        public virtual void Check(IProblems problems)
        {
            if (AttributeId != null && Attribute == null)
                problems.LegacyAddError("The attribute '{0}' of the condition does not exist.", AttributeId.Name).At(this);
        }
    }

    /// <summary>
    /// When an element is shown: for the user roles given (unless security is ignored) and when its
    /// condition holds.
    /// </summary>
    [ModelClass("Forms", "ConditionalVisibilitySettings", SdkName = "Pages$ConditionalVisibilitySettings")]
    public sealed class ConditionalVisibilitySettings : ConditionalSettings
    {
        private readonly UndoAwareList<ModuleRoleIdentifier> moduleRoleIds;
        private readonly UndoAware<bool> _ignoreSecurity;

        // The storage makes a stored one from its container alone; the rest is read in after.
        private ConditionalVisibilitySettings(IDocumentObject container) : this(container, null)
        {
        }

        public ConditionalVisibilitySettings(IDocumentObject container, AttributeIdentifier attributeId = null) : base(container, attributeId)
        {
            moduleRoleIds = new UndoAwareList<ModuleRoleIdentifier>(this);
            _ignoreSecurity = new UndoAware<bool>(this, false);
        }

        [ModelProperty("ModuleRoles", RetentionType.Model, SdkName = "moduleRoles")]
        public IList<ModuleRoleIdentifier> ModuleRoleIds => moduleRoleIds;

        public IEnumerable<ModuleRoleIdentifier> ModuleRoles => moduleRoleIds;

        [ModelProperty("IgnoreSecurity", RetentionType.Model, SdkName = "ignoreSecurity")]
        public bool IgnoreSecurity
        {
            get { return _ignoreSecurity.Value; }
            set { _ignoreSecurity.Value = value; }
        }

        public override string ConditionType => "visibility";

        /// <summary>
        /// The user roles that have one of the module roles.
        /// </summary>
        public IEnumerable<UserRoleIdentifier> GetAllowedRoles()
        {
            var project = GetProject();
            return project == null ? Enumerable.Empty<UserRoleIdentifier>() : project.ComputeAllowedUserRoles(moduleRoleIds);
        }

        /// <summary>
        /// The user roles a widget with these settings is visible for; null when the settings do not
        /// narrow it (security ignored or no module roles), as ConditionallyVisibleWidget reads them.
        /// </summary>
        [CanBeNull]
        public IEnumerable<UserRoleIdentifier> GetWidgetAllowedRoles()
        {
            return !IgnoreSecurity && moduleRoleIds.Any() ? GetAllowedRoles() : null;
        }

        /// <summary>
        /// What the settings show in a property grid; "Default" when there are none.
        /// </summary>
        public static string GetDescription([CanBeNull] ConditionalVisibilitySettings settings)
        {
            if (settings == null)
                return "Default";
            var parts = new List<string>();
            if (settings.AttributeId != null || settings.Expression != null)
                parts.Add(settings.ConditionDescription);
            if (!settings.IgnoreSecurity && settings.moduleRoleIds.Any())
                parts.Add("Roles: " + string.Join(", ", settings.moduleRoleIds.Select(role => role.Name)));
            return parts.Any() ? string.Join("; ", parts) : "Default";
        }
    }

    /// <summary>
    /// When an element is editable: when its condition holds.
    /// </summary>
    [ModelClass("Forms", "ConditionalEditabilitySettings", SdkName = "Pages$ConditionalEditabilitySettings")]
    public sealed class ConditionalEditabilitySettings : ConditionalSettings
    {
        // The storage makes a stored one from its container alone; the rest is read in after.
        private ConditionalEditabilitySettings(IDocumentObject container) : this(container, null)
        {
        }

        public ConditionalEditabilitySettings(IDocumentObject container, AttributeIdentifier attributeId = null) : base(container, attributeId)
        {
        }

        public override string ConditionType => "editability";
    }
}
