/*
 * Moves button captions from their old caption fields into template-based captions in three passes
 * over the project's storage objects. The passes cover plain buttons, grid control-bar buttons
 * including the search button, and old data-view control-bar buttons. Every callback returns
 * false. Only the plain-button pass calls FixIDs, once for each button it rebuilds.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews.ControlBar;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Util;
using System.Linq;

namespace Zenranix.Modeler.WebUI.Conversions
{
  class ButtonClientTemplateConversion : OneTimeConversionBase
  {
    public override string Name => nameof(ButtonClientTemplateConversion);

    public override void Convert(IProject project)
    {
      StorageUtil.ForEachStorageObjectDo<Button>(project, delegate(Button button)
      {
        // A dynamic old caption becomes a template whose text is "{1}" in every project language,
        // with one parameter that carries the old attribute path. A static caption is copied over
        // as plain template text.
        if (button.OldCaption.IsDynamic)
        {
          var primitiveTemplate = new Text(button);
          project.Settings.LanguageSettings.Languages.ForEach(delegate(Language language)
          {
            primitiveTemplate.Set(language.Code, "{1}");
          });
          button.Caption.SetTemplate(primitiveTemplate);
          button.Caption.AddParameter().AttributePath = button.OldCaption.AttributePath;
        }
        else
        {
          button.Caption.SetTemplate(button.OldCaption.Value);
        }

        FixIDs(button);

        return false;
      }, false);

      StorageUtil.ForEachStorageObjectDo<Grid>(project, delegate(Grid grid)
      {
        GridControlBar controlBar = grid.ControlBar;

        // The search button is reached through SearchButton rather than Items, so it is converted
        // on its own; only the Items entries of type GridControlBarButton go through the loop
        // below.
        controlBar.SearchButton.Caption.SetTemplate(controlBar.SearchButton.OldCaptionText);

        foreach (GridControlBarButton button in controlBar.Items.OfType<GridControlBarButton>())
        {
          button.Caption.SetTemplate(button.OldCaptionText);
        }

        return false;
      }, false);

      StorageUtil.ForEachStorageObjectDo<DataView>(project, delegate(DataView dataView) 
      {
        // Only buttons in the old control bar are migrated; items of any other type are skipped by
        // OfType.
        foreach (OldDataViewControlBarButton button in dataView.OldControlBar.Items.OfType<OldDataViewControlBarButton>())
        {
          button.Caption.SetTemplate(button.OldCaptionText);
        }

        return false;
      }, false);
    }
  }
}
