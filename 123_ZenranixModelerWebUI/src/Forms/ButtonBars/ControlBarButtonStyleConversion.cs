/*
 * Moves a recognized button class out of each control bar button's class list into its ButtonStyle
 * property. Convert passes every ControlBarButton the project returns to ConvertButton, which is
 * internal static so the per-button step can also be called on its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons;

namespace Zenranix.Modeler.WebUI.Forms.ButtonBars
{
  internal class ControlBarButtonStyleConversion : OneTimeConversionBase
  {
    /// <summary>
    /// Keys use the dictionary's default comparer and are therefore case-sensitive, so a class
    /// written as BTN-PRIMARY is not recognized and stays in the class list.
    /// </summary>
    private static readonly Dictionary<string, ButtonStyle> recognizedClasses = new Dictionary<string, ButtonStyle> {
      {"btn-default", ButtonStyle.Default},
      {"btn-inverse", ButtonStyle.Inverse},
      {"btn-primary", ButtonStyle.Primary},
      {"btn-info", ButtonStyle.Info},
      {"btn-success", ButtonStyle.Success},
      {"btn-warning", ButtonStyle.Warning},
      {"btn-danger", ButtonStyle.Danger} };

    #region Implementation of IConversion

    public override string Name
    {
      get { return "ControlBarButtonStyleConversion"; }
    }

    public override void Convert(Core.IProject project)
    {
      foreach (ControlBarButton controlBarButton in project.GetAllStorageObjects<ControlBarButton>())
      {
        ConvertButton(controlBarButton);
      }
    }

    internal static void ConvertButton(ControlBarButton controlBarButton)
    {
      List<string> oldClasses = controlBarButton.Class.Split((Char[])null, StringSplitOptions.RemoveEmptyEntries).ToList();
      // When several recognized classes appear the last one wins: for "btn btn-primary x
      // btn-danger" the style becomes Danger, only that last entry is removed, and Class becomes
      // "btn btn-primary x"; with no recognized class the button is left untouched.
      var overrideClass = oldClasses.LastOrDefault(c => recognizedClasses.ContainsKey(c));
      if (overrideClass != null)
      {
        controlBarButton.ButtonStyle = recognizedClasses[overrideClass];
        oldClasses.RemoveAt(oldClasses.LastIndexOf(overrideClass));
        controlBarButton.Class = oldClasses.Separated(" ");
      }
    }

    #endregion
  }
}
