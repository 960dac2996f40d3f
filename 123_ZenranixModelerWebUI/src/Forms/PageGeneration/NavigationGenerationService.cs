/*
 * Adds generated pages to, or removes them from, the project's responsive web navigation profile.
 * Each call wraps its menu changes in one undo step and then, depending on the undo state, saves
 * the profile document to the project database and raises a project-file-changed event.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Icons;
using Zenranix.Modeler.WebUI.Menus;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.Modeler.WebUI.Navigation;

namespace Zenranix.Modeler.WebUI.Forms.PageGeneration
{
	[Service]
	public class NavigationGenerationService : INavigationGenerationService
	{
		/// <summary>
		/// Used to save the navigation profile document straight to the project database.
		/// </summary>
		private readonly IDatabaseManager databaseManager;
		/// <summary>
		/// Notified after each save so listeners see the changed profile document.
		/// </summary>
		private readonly IProjectManager projectManager;

		public NavigationGenerationService(IDatabaseManager databaseManager, IProjectManager projectManager)
		{
			this.databaseManager = databaseManager;
			this.projectManager = projectManager;
		}

		public void AddPagesToNavigationProfile(IProject project, params ValueTuple<string /*menuTitle*/, Page>[] pages)
		{
			Validate.Argument(pages.Any(), nameof(pages), "Empty list of pages");

			// Only the responsive web profile is changed; a missing profile fails validation.
			var navigationProfile = project.GetNavigation().GetWebProfile(ProfileKind.Responsive);
			Validate.ArgumentNotNull(navigationProfile, nameof(navigationProfile));

			string languageCode = project?.Settings.LanguageSettings.ActiveLanguage.Code;

			// All items are added in one undo step, so a single undo removes the whole batch.
			UndoManager.Do(navigationProfile, "add navigation items", () =>
			{
				foreach ((string menuTitle, Page page) in pages)
				{
					MenuItem menuItem = new MenuItem(navigationProfile.MenuItemCollection, languageCode, menuTitle);
					menuItem.Action = new OpenPageClientAction(menuItem, page.Identifier);
					// The first glyph whose class is glyphicon-list supplies the icon; First
					// throws if no glyph matches.
					menuItem.Icon = new GlyphIcon(menuItem, GlyphFont.AllGlyphs.First(glyph => glyph.Clazz == "glyphicon-list").Code);
					navigationProfile.MenuItemCollection.AddItem(menuItem);
				}
			});

			IDocument navigationProfileDocument = navigationProfile.GetDocument();
			// When undo is enabled the change stays unsaved here and no change event is raised.
			// Saving and notifying happen only when undo is disabled.
			if (navigationProfileDocument.UndoManager.Enabled)
				return;

			databaseManager.Do(project?.FilePath, database => database.Save(navigationProfileDocument, info: null));
			projectManager.RaiseProjectFileChanged(navigationProfileDocument);
		}

		public void RemovePagesFromNavigationProfile(IProject project, params ValueTuple<string /*menuTitle*/, Page>[] pages)
		{
			Validate.Argument(pages.Any(), nameof(pages), "Empty list of pages");

			var navigationProfile = project.GetNavigation().GetWebProfile(ProfileKind.Responsive);
			Validate.ArgumentNotNull(navigationProfile, nameof(navigationProfile));

			UndoManager.Do(navigationProfile, "remove navigation items", () =>
			{
				foreach ((string caption, _) in pages)
				{
					// Items are matched on their caption against the given menu title. Only the
					// first match is deleted, and a title with no match is skipped.
					MenuItem menuItem = navigationProfile.MenuItemCollection.Items.FirstOrDefault(m => m.Caption == caption);
					if (menuItem != null)
						navigationProfile.MenuItemCollection.DeleteItem(menuItem);
				}
			});

			IDocument navigationProfileDocument = navigationProfile.GetDocument();
			// Unlike adding, removal always saves. Marking the document as saved only after the
			// database write keeps the undo state in line with what is stored.
			databaseManager.Do(project?.FilePath, database => database.Save(navigationProfileDocument, info: null));
			navigationProfileDocument.UndoManager.MarkAsSaved();
			projectManager.RaiseProjectFileChanged(navigationProfileDocument);
		}
	}
}
