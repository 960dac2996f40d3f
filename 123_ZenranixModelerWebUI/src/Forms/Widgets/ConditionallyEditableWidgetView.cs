namespace Zenranix.Modeler.WebUI.Forms.Widgets
{
	using Zenranix.Modeler.UIFramework;
	using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
	using Zenranix.Modeler.WebUI.Forms.Elements;

	/// <summary>
	/// View of a widget whose editability can depend on a condition.
	/// </summary>
	public abstract class ConditionallyEditableWidgetView<TWidget> : ConditionallyVisibleWidgetView<TWidget>
		where TWidget : ConditionallyEditableWidget
	{
		protected ConditionallyEditableWidgetView(IFormsContainerView container, TWidget widget)
			: base(container, widget)
		{
		}

		/// <summary>
		/// Opens the editor of the editability condition; the widget becomes conditionally editable
		/// only through that editor.
		/// </summary>
		public void EditCondition()
		{
			var form = new ConditionalEditabilitySettingsForm(Element);
			FormSpecUtil.ShowDialogInTransaction(form, Element, "edit condition for editable");
		}
	}
}
