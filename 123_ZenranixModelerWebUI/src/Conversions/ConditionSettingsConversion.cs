/*
 * Migrates each project's old condition settings into the newer conditional visibility and
 * editability settings. Convert walks six kinds of storage object: buttons, control bar buttons,
 * table rows and tab pages go through ConvertVisibility, while attribute widgets and selectors go
 * through ConvertEditability. Both helpers read the object's OldConditionSettings and build a new
 * settings object owned by that object. They give it an ID derived from the object's own ID and a
 * fixed name, and assign it to the object as the last step.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.ButtonBars;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.Tables;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.TabContainers;

namespace Zenranix.Modeler.WebUI.Conversions
{
	internal class ConditionSettingsConversion : OneTimeConversionBase
	{
		public override string Name
		{
			get
			{
				return "ConditionSettingsConversion";
			}
		}

		public override void Convert(IProject project)
		{
			project.ForEachStorageObjectDo<Button>(button =>
			{
				ConvertVisibility(button, button.OldConditionSettings);
				return true;
			});
			project.ForEachStorageObjectDo<ControlBarButton>(button =>
			{
				ConvertVisibility(button, button.OldConditionSettings);
				return true;
			});

			project.ForEachStorageObjectDo<TableRow>(row =>
			{ 
				ConvertVisibility(row, row.OldConditionSettings);
				return true;
			});

			project.ForEachStorageObjectDo<TabPage>(tabPage =>
			{
				ConvertVisibility(tabPage, tabPage.OldConditionSettings);
				return true;
			});

			project.ForEachStorageObjectDo<AttributeWidget>(attributeWidget =>
			{
				ConvertEditability(attributeWidget, attributeWidget.OldConditionSettings);
				return true;
			});

			project.ForEachStorageObjectDo<SelectorBase>(selector =>
			{
				ConvertEditability(selector, selector.OldConditionSettings);
				return true;
			});
			 
		}

		/// <summary>
		/// Objects without old settings are left untouched. When the old settings name an
		/// attribute, the new settings are bound to that attribute and its conditions are copied.
		/// Without one, no conditions are copied. The module role IDs and the IgnoreSecurity flag
		/// are carried over in both cases.
		/// </summary>
		private void ConvertVisibility(IConditionallyVisible container, OldConditionSettings oldConditionSettings)
		{
			if (oldConditionSettings == null)
			{
				return;
			}

			ConditionalVisibilitySettings newConditionSettings; 
			if (oldConditionSettings.AttributeId != null)
			{
				newConditionSettings = new ConditionalVisibilitySettings(container, oldConditionSettings.AttributeId);
				newConditionSettings.Conditions.AddRange(oldConditionSettings.Conditions);
			}
			else
			{
				newConditionSettings = new ConditionalVisibilitySettings(container);  
			}
			
			newConditionSettings.ModuleRoleIds.AddRange(oldConditionSettings.DbModuleRoleIds);
			
			newConditionSettings.IgnoreSecurity = oldConditionSettings.IgnoreSecurity;
			
			newConditionSettings.ID = GuidUtil.Create(container.ID, "ConditionalVisibilitySettings");
			container.ConditionalVisibilitySettings = newConditionSettings;
		}

		/// <summary>
		/// Unlike visibility, editability needs an attribute, so old settings without an
		/// AttributeId are skipped. Only the attribute and its conditions are carried over; role
		/// IDs and IgnoreSecurity are not.
		/// </summary>
		private void ConvertEditability(Forms.Widgets.ConditionallyEditableWidget container, OldConditionSettings oldConditionSettings)
		{
			if (oldConditionSettings == null || (oldConditionSettings.AttributeId == null))
			{
				return;
			}

			var newConditionSettings = new ConditionalEditabilitySettings(container, oldConditionSettings.AttributeId);
			newConditionSettings.Conditions.AddRange(oldConditionSettings.Conditions);

			newConditionSettings.ID = GuidUtil.Create(container.ID, "ConditionalEditabilitySettings");
			container.ConditionalEditabilitySettings = newConditionSettings;
		}
	}
}
