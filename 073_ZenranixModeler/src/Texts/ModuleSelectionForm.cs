/*
 * Shows the given text containers as a grid of check-box rows, where a row starts checked if its
 * container is in the passed set. SelectedModules reads the checked rows back, in their original
 * order. A "Select/deselect all" check box sets every row at once. SelectionRecord pairs each
 * container with the image, name and check state the grid displays.
 */
#region Using directives
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility.Grids;
#endregion

namespace Zenranix.Modeler.Texts
{
    public class ModuleSelectionForm: FormObject
    {
        /// <summary>
        /// Computed again on every read, so it reflects the check boxes at that moment.
        /// </summary>
        public IList<TextContainerInfo> SelectedModules => records.Where(r => r.Checked).Select(r => r.Tag).ToList();

        private readonly List<SelectionRecord<TextContainerInfo>> records;

        public ModuleSelectionForm(IEnumerable<TextContainerInfo> allTextContainers, HashSet<TextContainerInfo> selectedModules)
        {
            // One record per container, in the order they are enumerated.
            records = allTextContainers.Select(tc => CreateSelectionRecord(selectedModules, tc)).ToList();
        }

        private static SelectionRecord<TextContainerInfo> CreateSelectionRecord(HashSet<TextContainerInfo> selectedModules, TextContainerInfo tc)
        {
            return new SelectionRecord<TextContainerInfo>(tc, tc.Image, tc.Name)
                       {
                           Checked = selectedModules.Contains(tc)
                       };
        }

        public override void CollectControls(FormSpec form)
        {
            form.AddGrid("Modules", () => records, InitGrid, 400).ShowLabel(false);
            // Shows checked only when every record is checked, which includes the case with no
            // records; setting it writes the same value to all records.
            form.AddCheckBox("Select/deselect all")
                .Get(() => records.All(r => r.Checked))
                .Set(v =>
                {
                    foreach (SelectionRecord<TextContainerInfo> record in records)
                    {
                        record.Checked = v;
                    }
                })
                ;
        }

        private static void InitGrid(Controls.Grids.IEtoGridConfig<SelectionRecord<TextContainerInfo>> config)
        {
            config.ReadOnlyCellMarkMode = Controls.Grids.ReadOnlyCellMarkMode.Never;
            config.MultiSelect = true;
            config.AddCheckBoxColumn("", 24, r => r.Checked).Set((r, v) => r.Checked = v).FixedWidth(true);
            config.AddIconColumn("", 24, r => Theming.ImageConverter.ToEtoImage(r.Image)).FixedWidth(true);
            config.AddTextColumn("Name", 10, r => r.Name);
        }
    }

    /// <summary>
    /// Wraps any tag with the image and name the grid shows and a Checked flag that starts false
    /// and can be changed freely.
    /// </summary>
    internal class SelectionRecord<T>
    {
        public T Tag { get; private set; }
        public bool Checked { get; set; }
        public Image Image { get; private set; }
        public string Name { get; private set; }

        public SelectionRecord(T tag, Image image, string name)
        {
            Tag = tag;
            Checked = false;
            Image = image;
            Name = name;
        }
    }
}
