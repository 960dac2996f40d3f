/*
 * Copies an older enum setting into a boolean: for each MicroflowSettings storage object the
 * project walk visits, UseAllPages becomes true when OldPassEntity is AllPages and false for any
 * other value, so an earlier true value can be overwritten too.
 */
using System;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;

namespace Zenranix.Modeler.WebUI.Conversions
{
  internal class MicroflowSettingsConversion : OneTimeConversionBase
  {
    public override string Name
    {
      get { return "MicroflowSettingsConversion"; }
    }

    #region Overrides of OneTimeConversionBase

    public override void Convert(Core.IProject project)
    {
      ((IStorageObject) project)
        .ForEachStorageObjectDo<MicroflowSettings>(
          microflowSettings =>
            {
              microflowSettings.UseAllPages =
                microflowSettings.OldPassEntity == OldPassEntityType.AllPages;
              return false;
            });
    }

    #endregion
  }
}
