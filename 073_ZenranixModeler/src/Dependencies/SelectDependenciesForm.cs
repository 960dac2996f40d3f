/*
 * Dialog spec that shows candidate dependency files in a checkable grid for the user to choose
 * from. All files start selected. The grid and a select-all checkbox both edit the same item list,
 * and SelectedFiles reads the relative paths of the items still ticked.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Controls.Grids;

namespace Zenranix.Modeler.Dependencies
{
	public class SelectDependenciesForm : DefaultFormSpec
	{
		/// <summary>
		/// Backing list shared by the grid, the select-all checkbox and SelectedFiles.
		/// </summary>
		private readonly List<DependencyItem> items;

		private const string INFO_TEXT =
			@"Please select all files that you would like to be included in the package. Generated Java files, JavaScript files and used widget packages are included automatically.";

		public SelectDependenciesForm(IEnumerable<string> relativeFilePaths)
		{
			// Every path starts ticked, so the user only has to untick files to leave them out.
			items = relativeFilePaths.Select(p => new DependencyItem(true, p)).ToList();
		}

		public override string Title => "Select Dependencies";

		public override int Width => 800;

		/// <summary>
		/// FindAll keeps the list order, so sorting the grid does not change the order of the
		/// result.
		/// </summary>
		public List<string> SelectedFiles => items.FindAll(i => i.Finked).ConvertAll(i => i.RelativeFilePath);

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			var dependenciesGroup = grp.AddGroupBox("Dependencies");
			dependenciesGroup.AddLabel(GetInfoText());
			dependenciesGroup.AddGrid("Dependencies", () => items, InitGrid, 400);
			// The checkbox reads as ticked only when every item is ticked, which is also true for
			// an empty list because All returns true. Setting it applies the value to each item.
			dependenciesGroup.AddCheckBox("Select / deselect all").Get(() => items.All(item => item.Finked)).Set(v => items.ForEach(item => item.Finked = v))
				.Margin(bottom: 11);
		}

		private static string GetInfoText()
		{
			return INFO_TEXT;
		}

		private static void InitGrid(IEtoGridConfig<DependencyItem> config)
		{
			config.MultiSelect = true;
			// An unnamed, fixed-width tick column of width 24 edits Finked directly, and the path
			// column can be sorted.
			config.AddCheckBoxColumn("", 24, i => i.Finked).Set((i, v) => i.Finked = v).FixedWidth();
			config.AddTextColumn("File path (relative to app directory)", 10, i => i.RelativeFilePath).Sort();
		}

		/// <summary>
		/// One grid row. Finked holds the selection and can be changed, while the path is fixed
		/// once the row is created.
		/// </summary>
		private class DependencyItem
		{
			public DependencyItem(bool finked, string relativeFilePath)
			{
				Finked = finked;
				RelativeFilePath = relativeFilePath;
			}

			public bool Finked { get; set; }

			public string RelativeFilePath { get; }
		}
	}
}
