/*
 * Builds the store home page from three group boxes, for categories, top free apps and new apps,
 * each filled from a guiManager.DataManager data source. Clicking a category or subcategory in a
 * HomeCategory control reloads the new apps list, filtered by that selection and the current
 * privacy type. At most one of selectedCategory and selectedSubCategory is set at a time, and
 * RefreshPrivacyType uses them to replay the last selection with a new privacy type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Zenranix.Modeler.AppStore.Windows;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.AppStoreConnector.DataSources;
using Zenranix.Modeler.AppStoreConnector.Proxies;

namespace Zenranix.Modeler.WindowsShell
{
	public partial class Home : UserControl
	{
		private readonly AppStoreGuiManager guiManager;
		/// <summary>
		/// Filled by CreateCategoryControl, so the selection handlers can restyle every category
		/// control.
		/// </summary>
		private readonly List<HomeCategory> categoryControls; 
		private PrivacyType selectedPrivacyType;

		private MxCategory selectedCategory = null;
		private MxSubcategory selectedSubCategory = null;

		public Home(AppStoreGuiManager guiManager, PrivacyType privacyType)
		{
			InitializeComponent();

			this.guiManager = guiManager;
			selectedPrivacyType = privacyType;
		    categoryControls = new List<HomeCategory>();

		    grpTopFreeApps.DisablePaging();
            RefreshCategories();
			RefreshTopFreeDownloads(guiManager.DataManager.GetTopFreeAppsDataSource(selectedPrivacyType));
			RefreshContents(guiManager.DataManager.GetNewAppsDataSource(selectedPrivacyType));
		}

        private void RefreshCategories()
        {
            categoryControls.Clear();
            var dataSource = guiManager.DataManager.GetCategoryDataSource();
            grpCategories.Init(dataSource, CreateCategoryControl, MxAppStoreGroupBoxStyle.List);
        }

        private HomeCategory CreateCategoryControl(MxCategory category)
        {
            var c = new HomeCategory(guiManager, category);
            c.OnCategoryClick += SelectCategory;
            c.OnSubCategoryClick += SelectSubCategory;
            categoryControls.Add(c);
            return c;
        }

		private void SelectCategory(MxCategory category)
		{
			selectedCategory = category;
			selectedSubCategory = null;

			// The clicked category is bolded; every other one loses its bold and has its
			// subcategory panel collapsed.
			categoryControls.ForEach(c => 
                {
                    if (c.Category.Equals(category))
					{		
						c.Highlight();
					}
					else
					{
						c.Dehighlight();
						c.Collapse();
					}
                });

			RefreshContents(guiManager.DataManager.GetNewAppsDataSource(category, selectedPrivacyType));
		}

		private void SelectSubCategory(MxSubcategory subCategory)
		{
			selectedCategory = null;
			selectedSubCategory = subCategory;

			// Each control is reset first, then only the child matching subCategory is bolded;
			// panels are not collapsed here.
			categoryControls.ForEach(c => 
                {
					c.Dehighlight();
					c.Highlight(subCategory);
                });

			RefreshContents(guiManager.DataManager.GetNewAppsDataSource(subCategory, selectedPrivacyType));
		}

		private void RefreshContents(AppOverviewDataSource dataSource)
		{
            grpApps.Init(dataSource, (o) => new AppOverviewItem(guiManager, o, false, true, true), MxAppStoreGroupBoxStyle.List);
		}

		private void RefreshTopFreeDownloads(AppOverviewDataSource dataSource)
		{
			// Captured by the factory and incremented after each use, so the controls get 1, 2, 3
			// in the order the group box creates them, and each call starts again at 1.
			var ranking = 1;
		    grpTopFreeApps.Init(dataSource, o => new HomeTopDownload(guiManager, o, ranking++), MxAppStoreGroupBoxStyle.List);
		}

        public void RefreshPrivacyType(PrivacyType privacyType)
        {
            // Assigned before the replay because SelectSubCategory and SelectCategory read this
            // field; a subcategory wins over a category, and with neither set the unfiltered list
            // is loaded.
            selectedPrivacyType = privacyType;

            if (selectedSubCategory != null)
            {
                SelectSubCategory(selectedSubCategory);
            }
            else if (selectedCategory != null)
            {
                SelectCategory(selectedCategory);
            }
            else
            {
                RefreshContents(guiManager.DataManager.GetNewAppsDataSource(selectedPrivacyType));
            }
        }
	}
}
