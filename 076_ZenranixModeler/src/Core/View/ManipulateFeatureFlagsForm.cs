/*
 * Developer form that lists the command-line options known to an options manipulator in a grid and
 * lets the user toggle the ones that take no value. The option list is fetched once in the
 * constructor. Each row's enabled and value cells ask the manipulator when drawn, and ticking a
 * checkbox enables the option with an empty value, while clearing it disables the option.
 */
using System.Collections.Generic;
using Eto.Forms;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Core.View;

internal class ManipulateFeatureFlagsForm : DefaultFormSpec
{
    private readonly IOptionsManipulator manipulator;
    private IList<IOptionDefinition> availableOptions;
    private const int FLAG_COLUMN_WIDTH = 200;
    private const int DESCRIPTION_COLUMN_WIDTH = 400;
    private const int CHECKBOX_COLUMN_WIDTH = 80;
    private const int VALUE_COLUMN_WIDTH = 200;
    /// <summary>
    /// 200 + 400 + 80 + 200 + 80 + 80 = 1040; Width then adds the right margin of 30, giving 1070.
    /// </summary>
    private const int TOTAL_WIDTH = FLAG_COLUMN_WIDTH + DESCRIPTION_COLUMN_WIDTH + CHECKBOX_COLUMN_WIDTH + VALUE_COLUMN_WIDTH + CHECKBOX_COLUMN_WIDTH + CHECKBOX_COLUMN_WIDTH;
    private const int RIGHT_MARGIN_WDITH = 30;

    public ManipulateFeatureFlagsForm(IOptionsManipulator manipulator)
    {
        this.manipulator = manipulator;
        availableOptions = manipulator.GetAvailableOptions();
    }

    public override string Title => "Manipulate Feature Flags [dev]";

    public override int Width => TOTAL_WIDTH + RIGHT_MARGIN_WDITH;

    public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
    {
        grp.AddLabel(
            Localizations.NotI18n("note: not all feature flags can be successfully manipulated (for example if they operate on Studio Pro start-up or on App open)."));
        CollectControls(grp);
    }

    public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
    {
        yield return new CloseButton(true);
    }

    private void CollectControls(IGroup grp)
    {
        grp.AddGrid(Localizations.NotI18n("Available Feature Flags"), () => availableOptions, InitGrid, 500).Resizable().Editable();
    }

    private void InitGrid(IEtoGridConfig<IOptionDefinition> config)
    {
        config.ColumnHeadersVisible = true;
        config.MultiSelect = false;
        config.AddTextColumn(Localizations.NotI18n("Flag"), FLAG_COLUMN_WIDTH, item => item.Name).Sort();
        config.AddTextColumn(Localizations.NotI18n("Description"), DESCRIPTION_COLUMN_WIDTH, item => item.Description);
        // Only options that take no value can be ticked, which fits UpdateEnabledOptions passing
        // an empty value when enabling.
        config.AddCheckBoxColumn(Localizations.NotI18n("Enabled?"), CHECKBOX_COLUMN_WIDTH, IsOptionEnabled)
            .Set(UpdateEnabledOptions)
            .Editable(item => !item.TakesValue);
        config.AddTextColumn(Localizations.NotI18n("Value"), VALUE_COLUMN_WIDTH, item => manipulator.GetOptionValue(item));
        config.AddCheckBoxColumn(Localizations.NotI18n("Takes Value?"), CHECKBOX_COLUMN_WIDTH, item => item.TakesValue);
        config.AddCheckBoxColumn(Localizations.NotI18n("Hidden?"), CHECKBOX_COLUMN_WIDTH, item => item.IsHidden);
    }


    private void UpdateEnabledOptions(IOptionDefinition option, bool isEnabled)
    {
        if (isEnabled)
        {
            manipulator.EnableOption(option, value: "");
        } else
        {
            manipulator.DisableOption(option);
        }
    }

    /// <summary>
    /// The enabled state is looked up by the option definition's runtime type, not by its name.
    /// </summary>
    private bool IsOptionEnabled(IOptionDefinition option)
    {
        return manipulator.IsOptionSpecified(option.GetType());
    }
}
