/*
 * Sets RenderHorizontal to false on each DataView storage object that ForEachStorageObjectDo
 * visits in the project, replacing whatever value was stored before; repeated runs leave the same
 * result.
 */
using System;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;

namespace Zenranix.Modeler.WebUI.Conversions
{
  internal class OldDataViewToVerticalConversion : OneTimeConversionBase
  {
    public override string Name
    {
      get { return "OldDataViewToVerticalConversion"; }
    }

    #region Overrides of OneTimeConversionBase

    public override void Convert(Core.IProject project)
    {
      project.ForEachStorageObjectDo<DataView>(dv => dv.RenderHorizontal = false);
    }

    #endregion
  }
}
