/*
 * Base classes for widgets whose visibility and editability page authors can restrict.
 * ConditionallyVisibleWidget owns optional visibility settings and derives from them whether user
 * roles restrict the widget and which roles are exported. ConditionallyEditableWidget adds an
 * editability mode with optional condition settings. It works out the editability that surrounding
 * data views impose and checks that a conditional mode has a condition. Subclasses can override
 * the virtual members to change roles, the need for a named user and extra constraints.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;

namespace Zenranix.Modeler.WebUI.Forms.Widgets
{
    /// <summary>
    /// A widget that can be hidden by a condition (an attribute value or an expression) and for
    /// user roles.
    /// </summary>
    [ModelClass("Forms", "ConditionallyVisibleWidget", SdkName = "Pages$ConditionallyVisibleWidget")]
    public abstract class ConditionallyVisibleWidget : Widget, IConditionallyVisible
    {
        private readonly UndoAware<ConditionalVisibilitySettings> _conditionalVisibilitySettings;

        protected ConditionallyVisibleWidget(IWidgetContainer container) :
            base(container)
        {
            _conditionalVisibilitySettings = new UndoAware<ConditionalVisibilitySettings>(this, null);
        }

        [ModelProperty("ConditionalVisibilitySettings", RetentionType.Owned, SdkName = "conditionalVisibilitySettings", Optional = true, IsPublic = true)]
        public ConditionalVisibilitySettings ConditionalVisibilitySettings
        {
            get { return _conditionalVisibilitySettings.Value; }
            set
            {
                // The widget owns its settings, so assigned settings are re-parented to it.
                // Assigning null removes them without touching the old object's container.
                _conditionalVisibilitySettings.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        /// <summary>
        /// True only when settings are present, security is not ignored and at least one module
        /// role is chosen. No settings means no role restriction.
        /// </summary>
        public virtual bool HasRolesRestrictions => ConditionalVisibilitySettings != null && ConditionalVisibilitySettings.IgnoreSecurity == false && ConditionalVisibilitySettings.ModuleRoles.Any();

        public virtual IEnumerable<UserRoleIdentifier> GetAllowedRoles()
        {
            // No settings gives an empty sequence rather than null.
            return ConditionalVisibilitySettings?.GetAllowedRoles() ?? Enumerable.Empty<UserRoleIdentifier>();
        }

        public virtual bool NeedsNamedUser => HasRolesRestrictions;

        /// <summary>
        /// No extra expression by default; subclasses may add one.
        /// </summary>
        public virtual Option<MicroflowExpression> AdditionalVisibilityConstraint => Option.None;

        public override IEnumerable<UserRoleIdentifier> GetExportRoles()
        {
            // Returns null, not an empty sequence, when nothing restricts the widget, so callers
            // must handle null.
            return HasRolesRestrictions ? GetAllowedRoles() : null;
        }
    }

    /// <summary>
    /// A widget that is editable always, never, or by a condition.
    /// </summary>
    [ModelClass("Forms", "ConditionallyEditableWidget", SdkName = "Pages$ConditionallyEditableWidget")]
    public abstract class ConditionallyEditableWidget : ConditionallyVisibleWidget
    {
        private readonly UndoAware<EditableEnum> _editable;
        private readonly UndoAware<ConditionalEditabilitySettings> _conditionalEditabilitySettings;

        protected ConditionallyEditableWidget(IWidgetContainer container) :
            base(container)
        {
            // New widgets are always editable and have no condition.
            _editable = new UndoAware<EditableEnum>(this, EditableEnum.Always);
            _conditionalEditabilitySettings = new UndoAware<ConditionalEditabilitySettings>(this, null);
        }

        [ModelProperty("Editable", RetentionType.Persistent, SdkName = "editable", IsPublic = true)]
        public EditableEnum Editable
        {
            get { return _editable.Value; }
            set { _editable.Value = value; }
        }

        [ModelProperty("ConditionalEditabilitySettings", RetentionType.Owned, SdkName = "conditionalEditabilitySettings", Optional = true, IsPublic = true)]
        public ConditionalEditabilitySettings ConditionalEditabilitySettings
        {
            get { return _conditionalEditabilitySettings.Value; }
            set
            {
                _conditionalEditabilitySettings.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        public virtual bool CanBeEditable => true;

        /// <summary>
        /// The editability the widget has on the page: Never when it is never editable itself or
        /// sits in a data view that is not editable, else its own.
        /// </summary>
        public EditableEnum EditableInherited
        {
            get
            {
                // A widget that is never editable stays so, whatever its containers are.
                if (Editable == EditableEnum.Never)
                    return EditableEnum.Never;

                // Walks every ancestor up to the root, so a non-editable data view at any depth
                // wins. Example: a Conditional widget in an editable data view that sits inside a
                // non-editable one gives Never.
                for (var container = GetUntypedContainer(); container != null; container = container.GetUntypedContainer())
                {
                    if (container is DataView dataView && !dataView.Editable)
                        return EditableEnum.Never;
                }

                // Otherwise the widget's own value is returned, which may still be Conditional.
                return Editable;
            }
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            // Conditional with no settings is an error placed on the Editable property. For other
            // modes this check does not look at the settings.
            if (Editable == EditableEnum.Conditional && ConditionalEditabilitySettings == null)
                problems.LegacyAddError("The editability of this widget depends on a condition, but no condition is set.").AtProperty(this, "Editable");
        }
    }
}
