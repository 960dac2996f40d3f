using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Security;

namespace Zenranix.Modeler.WebUI.Forms.ConditionSettings
{
    /// <summary>
    /// What the exporters, visitors and views ask of an element whose visibility can depend on
    /// roles or a condition.
    /// </summary>
    public static class ConditionallyVisibleUtil
    {
        /// <summary>
        /// The user roles that may see the element, or null when its visibility is not restricted
        /// by roles.
        /// </summary>
        [CanBeNull]
        public static IEnumerable<UserRoleIdentifier> GetConditionalVisibilityRoles(IConditionallyVisible element)
        {
            return element.HasRolesRestrictions ? element.GetAllowedRoles() : null;
        }

        public static void RegisterTasks(TaskRegistry registry, IConditionallyVisible element)
        {
            ConditionalVisibilitySettingsHelper.RegisterTask(registry, element);
        }
    }

    /// <summary>
    /// What the exporters and visitors ask of conditional editability settings.
    /// </summary>
    public static class ConditionallyEditableUtil
    {
        /// <summary>
        /// True when the settings are in force: their element can be editable and is set to be
        /// editable conditionally. Otherwise the settings are kept but not used.
        /// </summary>
        public static bool IsInEditableContext(ConditionalEditabilitySettings settings)
        {
            return settings.Container is IConditionallyEditable element
                && element.CanBeEditable
                && element.Editable == EditableEnum.Conditional;
        }

        public static void RegisterTasks(TaskRegistry registry, Widgets.ConditionallyEditableWidget element)
        {
            // The same category as the visibility condition's task.
            var category = registry.RegisterCategory("Conditional formatting", 45f);
            registry.RegisterAction("Edit condition for editable...", () => Zenranix.Modeler.UIFramework.FormSpecUtil.ShowDialogInTransaction(new ConditionalEditabilitySettingsForm(element), element, "edit condition for editable"), category);
        }
    }
}
