using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
	/// <summary>
	/// Base of the property forms of page elements: a General tab with one group box per concern,
	/// each filled by a Collect*Controls hook that the element's form overrides, and a Common tab
	/// for the name, class and style.
	/// </summary>
	public abstract class CommonForm<T> : DocumentObjectForm<T>
		where T : class, IDocumentObject
	{
		protected const string GENERAL_LABEL = "General";
		protected const string COMMON_LABEL = "Common";
		protected const string DATASOURCE_LABEL = "Data source";
		protected const string LABEL_LABEL = "Label";
		protected const string FORMATTING_LABEL = "Formatting";
		protected const string EDITABILITY_LABEL = "Editability";
		protected const string VISIBILITY_LABEL = "Visibility";
		protected const string VALIDATION_LABEL = "Validation";
		protected const string EVENTS_LABEL = "Events";
		protected const string ACCESSIBILITY_LABEL = "Accessibility";
		protected const string SELECTABLE_OBJECTS_LABEL = "Selectable objects";

		protected CommonForm(T element)
			: base(element)
		{
		}

		/// <summary>
		/// The group boxes appear in this order on the General tab; forms change what a group holds
		/// by overriding its hook, and add group boxes of their own in CollectAdditionalControls.
		/// </summary>
		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			TabControlSpec tabControl = grp.AddTabControl();
			TabPageSpec generalTab = tabControl.AddTabPage(GENERAL_LABEL);
			TabPageSpec commonTab = TabPagePerCategory ? null : tabControl.AddTabPage(COMMON_LABEL);
			Func<string, IGroup> category = label => TabPagePerCategory && label != GENERAL_LABEL
				? tabControl.AddTabPage(label).AddGroupBox(label)
				: generalTab.AddGroupBox(label);

			CollectGeneralControls(category(GENERAL_LABEL));
			CollectDataSourceControls(category(DATASOURCE_LABEL));
			CollectSelectableObjectsControls(category(SELECTABLE_OBJECTS_LABEL));
			CollectLabelControls(category(LABEL_LABEL));
			CollectFormattingControls(category(FORMATTING_LABEL));
			CollectEditabilityControls(category(EDITABILITY_LABEL));
			CollectVisibilityControls(category(VISIBILITY_LABEL));
			CollectValidationControls(category(VALIDATION_LABEL));
			CollectEventsControls(category(EVENTS_LABEL));
			CollectAccessibilityControls(category(ACCESSIBILITY_LABEL));
			CollectAdditionalControls(generalTab);

			CollectCommonControls((commonTab ?? tabControl.AddTabPage(COMMON_LABEL)).AddGroupBox(COMMON_LABEL));
		}

		/// <summary>
		/// When true, each group box after General gets a tab page of its own (before Common)
		/// instead of standing on the General tab.
		/// </summary>
		protected virtual bool TabPagePerCategory
		{
			get { return false; }
		}

		protected virtual void CollectGeneralControls(IGroup grp)
		{
		}

		protected virtual void CollectDataSourceControls(IGroup grp)
		{
		}

		protected virtual void CollectSelectableObjectsControls(IGroup grp)
		{
		}

		protected virtual void CollectLabelControls(IGroup grp)
		{
		}

		protected virtual void CollectFormattingControls(IGroup grp)
		{
		}

		protected virtual void CollectEditabilityControls(IGroup grp)
		{
		}

		protected virtual void CollectVisibilityControls(IGroup grp)
		{
		}

		protected virtual void CollectValidationControls(IGroup grp)
		{
		}

		protected virtual void CollectEventsControls(IGroup grp)
		{
		}

		protected virtual void CollectAccessibilityControls(IGroup grp)
		{
		}

		/// <summary>
		/// Group boxes a form adds after the standard ones, on the General tab.
		/// </summary>
		protected virtual void CollectAdditionalControls(IGroup form)
		{
		}

		protected virtual void CollectCommonControls(IGroup grp)
		{
		}

		/// <summary>
		/// The class and style of the element's appearance.
		/// </summary>
		protected void CollectThemableControls(IGroup grp, IThemable themable)
		{
			grp.AddTextBox("Class")
				.Get(() => themable.Appearance.Class)
				.Set(v => themable.Appearance.Class = v)
				.DefaultValue("");
			grp.AddMultilineTextBox("Style", 3)
				.Get(() => themable.Appearance.Style)
				.Set(v => themable.Appearance.Style = v)
				.DefaultValue("");
		}
	}
}
