/*
 * One-time conversion that rewrites each JAR deployment exclusion's JarFileName so only the file
 * name part remains.
 */
using System.IO;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Conversions
{
    public class ExcludedJarFilenameConversion : OneTimeConversionBase
    {
        public override string Name
        {
            get
            {
                return "ExcludedJarFilenameConversion";
            }
        }

        public override void Convert(IProject project)
        {
            foreach (var jarLocation in project.Settings.JarDeploymentSettings.Exclusions)
            {
                // The name is passed through PathUtil.ToUnixStyle before Path.GetFileName takes
                // the part after the last directory separator.
                jarLocation.JarFileName = Path.GetFileName(PathUtil.ToUnixStyle(jarLocation.JarFileName));
            }
        }
    }
}
