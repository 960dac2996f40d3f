/*
 * Runs FixIDs on the project's offline phone navigation profile and makes no other change to it.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.WebUI.Projects;

namespace Zenranix.Modeler.WebUI.Conversions
{
  class OfflineProfileIDFixer : OneTimeConversionBase
  {
    public override string Name => nameof(OfflineProfileIDFixer);

    public override void Convert(IProject project)
    {
      FixIDs(project.GetNavigation().OfflinePhoneProfile);
    }
  }
}
