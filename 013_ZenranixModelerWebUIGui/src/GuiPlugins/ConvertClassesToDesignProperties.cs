/*
 * Adds a Tools menu entry that converts widget classes into design properties, either for the
 * active page document or for the whole project. Each menu item builds its own
 * DesignPropertiesConverter, runs it inside an undoable unit and then reports its stats in a
 * dialog. Project open, project close and active-editor changes all call UpdateUI, which enables
 * each item only when it has something to work on. InitUI must run to put the prepared menu into
 * the menu strip.
 */
using System;
using System.Windows.Forms;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Menus;
using Zenranix.Modeler.WebUI.Atlas.DesignProperties;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Gui.GuiPlugins
{
	[Service]
	internal class ConvertClassesToDesignProperties : GuiPluginBase
	{
		private readonly IProjectManager projectManager;
		private readonly IDocumentManager documentManager;
		private readonly ToolStripMenuItem convertProjectItem;
		private readonly ToolStripMenuItem convertDocumentItem;
		private readonly ToolStripMenuItem conversionMenuItem;

		public ConvertClassesToDesignProperties(IProjectManager projectManager, IThemeSettingsManager themeSettingsManager, IDocumentManager documentManager, ITabbedEditorManager tabbedEditorManager)
		{
			this.projectManager = projectManager;
			this.documentManager = documentManager;
			// The cast to FormBase relies on UpdateUI enabling this item only while the active
			// document is a FormBase.
			convertDocumentItem = new ToolStripMenuItem("Current document", null, (s, e) =>
			{
				FormBase form = (FormBase)documentManager.GetActiveDocument();
				var converter = new DesignPropertiesConverter(themeSettingsManager);
				// The conversion runs inside UndoManager.Do on the form, so a single undo reverses
				// it; the stats are read afterwards from the same converter.
				UndoManager.Do(form, "Convert classes to design properties", () =>
				{
					converter.Convert(form);
				});
				ShowConversionStats(converter.Stats, false);
			});
			convertProjectItem = new ToolStripMenuItem("Entire project", null, (s, e) =>
			{
				var converter = new DesignPropertiesConverter(themeSettingsManager);
				#pragma warning disable CS0618
				ModelerCore.GlobalTransactionManager.Do("Convert classes to design properties", () =>
				{
					converter.Convert(projectManager.Project);
				});
				#pragma warning restore CS0618
				ShowConversionStats(converter.Stats, true);
			});
			conversionMenuItem = new ToolStripMenuItem("Convert classes to design properties");
			conversionMenuItem.DropDownItems.Add(convertDocumentItem);
			conversionMenuItem.DropDownItems.Add(convertProjectItem);
			projectManager.ProjectOpened += (project, isMergeBuild) => UpdateUI();
			projectManager.ProjectClosed += (project, isMergeBuild) => UpdateUI();
			tabbedEditorManager.ActiveEditorChanged += _ => UpdateUI();
			// This is called once here so the items start in the right state before any event has
			// fired.
			UpdateUI();
		}

		/// <summary>
		/// The document count is shown only for project runs. For example, stats of 3 widgets, 5
		/// added properties and 4 removed classes give four lines after "Conversion complete.";
		/// zero affected widgets gives the "not found" message instead.
		/// </summary>
		private static void ShowConversionStats(DesignPropertiesConversionStats stats, bool showAffectedDocuments)
		{
			if (stats.AffectedWidgets == 0)
			{
				Dialogs.Info("No widgets with convertible classes were found.");
				return;
			}
			Dialogs.Info($"Conversion complete.{Environment.NewLine}{Environment.NewLine}" +
				$"{(showAffectedDocuments ? $"Affected documents: {stats.AffectedDocuments}{Environment.NewLine}" : "")}" +
				$"Affected widgets: {stats.AffectedWidgets}{Environment.NewLine}" +
				$"Added design properties: {stats.AddedProperties}{Environment.NewLine}" +
				$"Removed classes: {stats.RemovedClasses}");
		}

		public override void Init()
		{
		}

		/// <summary>
		/// Adds a separator and the conversion submenu under App &gt; Tools.
		/// </summary>
		public override void InitUI(MenuStrip menuStrip)
		{
			var appMenu = Zenranix.Modeler.Utility.Menus.MenuUtil.GetMenuWithPath(menuStrip, "App", "Tools");
			appMenu.DropDownItems.Add(new ToolStripSeparator());
			appMenu.DropDownItems.Add(conversionMenuItem);
		}

		private void UpdateUI()
		{
			convertProjectItem.Enabled = projectManager.Project != null;
			convertDocumentItem.Enabled = documentManager.GetActiveDocument() is FormBase;
			// The parent menu stays enabled while either child is usable.
			conversionMenuItem.Enabled = convertProjectItem.Enabled || convertDocumentItem.Enabled;
		}

		public override int Weight => 1;
	}
}
