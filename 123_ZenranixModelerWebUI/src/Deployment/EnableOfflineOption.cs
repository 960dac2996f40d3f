/*
 * Defines the command-line option named enable-offline as a bare flag: TakesValue is false, so no
 * argument follows it, and IsHidden is true; the Service attribute marks the class for
 * composition.
 */
using Zenranix.Modeler.Utility.CommandLine;
using System;
using System.ComponentModel.Composition;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Deployment
{
  [Service]
  internal class EnableOfflineOption : IOptionDefinition
  {
    #region Implementation of IOptionDefinition

    public String Description
    {
      get { return "Enables epic offline."; }
    }

    public String Name
    {
      get { return "enable-offline"; }
    }

    public bool TakesValue
    {
      get { return false; }
    }

    public bool IsHidden
    {
      get { return true; }
    }

    #endregion
  }
}
