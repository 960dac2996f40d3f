/*
 * Wires the visible-condition editor into the modeler. A registered task action and a properties
 * text box with an Edit button both open the same dialog through EditSettingOf, which runs it
 * inside a transaction.
 */
namespace Zenranix.Modeler.WebUI.Forms.ConditionSettings
{
	using Zenranix.Modeler.Common.Tasks;
	using Zenranix.Modeler.UIFramework;
	using Zenranix.Modeler.Utility;

	public static class ConditionalVisibilitySettingsHelper
	{
		public static void EditSettingOf(IConditionallyVisible element)
		{
			var form = new ConditionalVisibilitySettingsForm(element);
			FormSpecUtil.ShowDialogInTransaction(form, element, "edit condition for visible");
		}

		public static void RegisterTask(TaskRegistry registry, IConditionallyVisible element)
		{
			var category = registry.RegisterCategory("Conditional formatting", 45f);
			registry.RegisterAction("Edit condition for visible...", () => EditSettingOf(element), category);
		}

		public static void CollectControls(IGroup grp, IConditionallyVisible element)
		{
			var button = grp.AddTextBoxAndButton("Visible", "Edit...", () => EditSettingOf(element), true);
			// The text box reads the description of the current settings on each get, and the
			// description of null settings is its default value.
			button.Get(() => ConditionalVisibilitySettings.GetDescription(element.ConditionalVisibilitySettings))
				.DefaultValue(ConditionalVisibilitySettings.GetDescription(null));
		}
	}
}
