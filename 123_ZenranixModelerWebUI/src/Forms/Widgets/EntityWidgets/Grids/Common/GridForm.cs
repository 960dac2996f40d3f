/*
 * Shared properties dialog for grid widgets, with one tab page per category and general grid
 * settings added on top of the entity widget form. Each control binds one grid property and has a
 * default: control bar and paging shown, single selection, no select first, and double click as
 * the default button trigger.
 */
using System;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common
{
	internal abstract class GridForm<TWidget, TWidgetView> : EntityWidgetForm<TWidget, TWidgetView> where TWidget : Grid where TWidgetView : GridView<TWidget>
	{
		protected GridForm(TWidgetView view) : base(view)
		{
		}

		protected override bool TabPagePerCategory
		{
			get
			{
				return true;
			}
		}

		protected override void CollectGeneralControls(IGroup group)
		{
			GroupUtil.AddRadioButtonsBool(group, "Show control bar", "Yes", "No", false, null, 0).Get(() => base.Element.IsControlBarVisible).Set(new Action<bool>(delegate(bool v)
			{
				base.Element.IsControlBarVisible = v;
			})).DefaultValue(true);
			GroupUtil.AddRadioButtonsBool(group, "Show paging buttons", "Yes", "No", false, null, 0).Get(() => base.Element.IsPagingEnabled).Set(new Action<bool>(delegate(bool v)
			{
				base.Element.IsPagingEnabled = v;
			})).DefaultValue(true);
			GroupUtil.AddComboBoxEnum<GridSelectionMode>(group, "Selection mode").Get(() => base.Element.SelectionMode).Set(new Action<GridSelectionMode>(delegate(GridSelectionMode v)
			{
				base.Element.SelectionMode = v;
			})).DefaultValue(GridSelectionMode.Single);
			GroupUtil.AddRadioButtonsBool(group, "Select first", "Yes", "No", false, null, 0).Get(() => base.Element.SelectFirst).Set(new Action<bool>(delegate(bool v)
			{
				base.Element.SelectFirst = v;
			})).DefaultValue(false);
			GroupUtil.AddRadioButtonsEnum<ClickTypeType>(group, "Default button trigger", false, null, 0).Get(() => base.Element.DefaultButtonTrigger).Set(new Action<ClickTypeType>(delegate(ClickTypeType v)
			{
				base.Element.DefaultButtonTrigger = v;
			})).DefaultValue(ClickTypeType.Double);
		}

		protected void CollectRefreshTimeControls(IGroup group)
		{
			// Binds RefreshTime in seconds to a numeric up-down created with 0, 1000 and 1,
			// defaulting to 0.
			GroupUtil.AddNumericUpDown(group, "Refresh time (in seconds)", 0, 1000, 1).Get(() => base.Element.RefreshTime).Set(new Action<int>(delegate(int v)
			{
				base.Element.RefreshTime = v;
			})).DefaultValue(0);
		}
	}
}
