/*
 * Removes repeated arguments from every layout call in the project, keeping the first argument for
 * each parameter name in Arguments order.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls;

namespace Zenranix.Modeler.WebUI.Conversions
{
  class FixDuplicateArguments : OneTimeConversionBase
  {
    public override string Name => nameof(FixDuplicateArguments);

    public override void Convert(IProject project)
    {
      foreach (LayoutCall layoutCall in project.GetAllStorageObjects<LayoutCall>())
      {
        var alreadyUsedArguments = new HashSet<string>();

        List<FormCallArgument> dublicateArguments = new List<FormCallArgument>();

        foreach (FormCallArgument argument in layoutCall.Arguments)
        {
          // HashSet.Add returns false for a name already seen, so for arguments named a, b, a only
          // the second a is marked as a duplicate.
          if (!alreadyUsedArguments.Add(argument.ParameterName))
            dublicateArguments.Add(argument);
        }

        // Removal runs after the scan so Arguments is not changed while it is being enumerated.
        dublicateArguments.ForEach(a => layoutCall.RemoveArgument(a));
      }
    }
  }
}
