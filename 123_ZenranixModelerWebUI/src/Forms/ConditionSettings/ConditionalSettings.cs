/*
 * Defines how page elements become editable or visible under conditions: an editability enum, a
 * general and an implementing contract for condition settings, and contracts for conditionally
 * editable and conditionally visible elements. The settings carry a microflow expression, resolve
 * it in a page expression context, update themselves into a sequence of localizable strings and
 * report a Result on whether they are allowed in their context. Visibility combines user-role
 * restrictions, a named-user requirement and an optional extra expression.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Enumerations;
using ControlAppearancesEditableEnum = Zenranix.Modeler.WebUI.Forms.ConditionSettings.EditableEnum;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.ComponentModel;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.WebUI.Forms.Common.Expressions;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.Internationalization;
using MicroflowExpression = Zenranix.Modeler.Microflows.Expressions.MicroflowExpression;

namespace Zenranix.Modeler.WebUI.Forms.ConditionSettings {
    public enum EditableEnum {
        /// <summary>
        /// Always is labelled Default and Conditional is labelled Conditionally, so the shown text
        /// differs from the member names.
        /// </summary>
        [System.ComponentModel.Description("Default")]
        Always,
        Never,
        [System.ComponentModel.Description("Conditionally")]
        Conditional
    }

    public interface IConditionalSettings : IDocumentObject, IPageVariableScope {
        string ConditionType { get; }
        LocalizableString ConditionDescription { get; }
        MicroflowExpression ComputedExpression { get; }
    }

    public interface IConditionalSettingsImpl : IConditionsContainer, IConditionalSettings,
        ISourceVariableContainer, IPageVariableContainer, IPostInsert {
        AttributeIdentifier AttributeId { get; }
        MicroflowExpression Expression { get; set; }
        PageExpressionContext GetExpressionContext();
        IEnumerable<LocalizableString> Update();
        Widgets.MemberWidgets.Variables.TargetOfVariable TargetOfVariable { get; set; }
        Result AllowedForContext();
    }

    public interface IConditionallyEditable : ICanBeConditional {
        ConditionalEditabilitySettings ConditionalEditabilitySettings { get; set; }
        [PublicAPI]
        ControlAppearancesEditableEnum Editable { get; set; }
        bool CanBeEditable { get; }
    }

    public interface IConditionallyVisible : ICanBeConditional {
        bool HasRolesRestrictions { get; }
        IEnumerable<UserRoleIdentifier> GetAllowedRoles();
        bool NeedsNamedUser { get; }
        /// <summary>
        /// An Option, so an element can have no extra visibility expression at all.
        /// </summary>
        Option<MicroflowExpression> AdditionalVisibilityConstraint { get; }
        ConditionalVisibilitySettings ConditionalVisibilitySettings { get; set; }
    }
}
