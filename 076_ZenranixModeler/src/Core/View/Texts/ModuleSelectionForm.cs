/*
 * Lists text containers as check-box rows, pre-checked from a given set, and returns the checked
 * ones through SelectedModules. The records are built once in the constructor. Both the grid and
 * the select-all check box change the same Checked flags.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Core.View.Texts;
internal class ModuleSelectionForm : DefaultFormSpec
{
    private readonly List<SelectionRecord<DisplayTextContainer>> records;

    public override LocalizableString Title => "Select Documents/Modules";

    public override int Width => 300;

    /// <summary>
    /// This is rebuilt on every read from the current flags, in the same order as
    /// allTextContainers.
    /// </summary>
    public IList<DisplayTextContainer> SelectedModules =>
        records
            .Where(r => r.Checked)
            .Select(r => r.Tag)
            .ToList();

    public ModuleSelectionForm(IEnumerable<DisplayTextContainer> allTextContainers, HashSet<DisplayTextContainer> selectedModules)
    {
        this.records = allTextContainers
            .Select(tc => CreateSelectionRecord(selectedModules, tc))
            .ToList();
    }

    private static SelectionRecord<DisplayTextContainer> CreateSelectionRecord(HashSet<DisplayTextContainer> selectedModules,
        DisplayTextContainer tc)
    {
        return new SelectionRecord<DisplayTextContainer>(tc, tc.Name, tc.Image)
        {
            Checked = selectedModules.Contains(tc)
        };
    }

    public override void CollectControls(IGroup form, IUIFrameworkForm uiForm)
    {
        form.AddGrid("Modules", () => records, InitGrid, height: 400)
            .Resizable(true)
            .ShowLabel(false);
        form.AddOptionalCheckBox("Select/deselect all")
            .Get(() =>
            {
                // The check box is tri-state: true when all records are checked, false when none
                // are, and null when they are mixed. An empty record list yields true.
                if (records.All(r => r.Checked))
                    return true;
                if (records.All(r => !r.Checked))
                    return false;

                return null;
            })
            .Set(v =>
            {
                foreach (var record in records)
                {
                    // A null value maps to false, so setting the mixed state clears every record.
                    record.Checked = v.GetValueOrDefault();
                }
            });
    }

    private static void InitGrid(IEtoGridConfig<SelectionRecord<DisplayTextContainer>> config)
    {
        config.ReadOnlyCellMarkMode = ReadOnlyCellMarkMode.EachCell;
        config.MultiSelect = true;

        config.AddCheckBoxColumn("", 24, r => r.Checked).Set((r, v) => r.Checked = v)
            .FixedWidth(true);

        config.AddIconColumn(r => r.Image);

        config.AddTextColumn("Name", 10, r => r.Name);
    }
}
