/*
 * One-time project conversion that switches strict page URL checking off, but only in projects
 * whose security level is CheckEverything; projects at other levels keep their current setting.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Projects.Security.Conversions
{
    public class DisableStrictPageUrlCheckingConversion : OneTimeConversionBase
    {
        public override string Name
        {
            get
            {
                return "DisableStrictPageUrlCheckingConversion";
            }
        }

        public override void Convert(IProject project)
        {
            if (project.Security.SecurityLevel == SecurityLevel.CheckEverything)
            {
                project.Security.StrictPageUrlCheck = false;
            }
        }
    }
}
