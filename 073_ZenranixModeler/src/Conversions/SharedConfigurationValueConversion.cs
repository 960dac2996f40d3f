/*
 * One-time conversion that replaces the value of every constant, in every configuration of the
 * first IProjectSettings document, with a SharedValue built from its OldValue.
 */
using System.Linq;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Settings;

namespace Zenranix.Modeler.Conversions
{
    internal class SharedConfigurationValueConversion : OneTimeConversionBase
    {
        public override string Name
        {
            get { return nameof(SharedConfigurationValueConversion); }
        }

        public override void Convert(Core.IProject project)
        {
            var projectSettings = project.ProjectDocuments.OfType<IProjectSettings>().FirstOrDefault();
            // A project with no settings document is left untouched.
            if (projectSettings == null)
            {
                return;
            }
            var constants = projectSettings.ConfigurationSettings.Configurations
                .SelectMany(c => c.ConstantValues)
                .ToList();

            constants.ForEach(Convert);

            // With no constants nothing changed, so FixIDs is skipped.
            if (constants.Any())
            {
                FixIDs(projectSettings);
            }
        }

        /// <summary>
        /// The new SharedValue is given its owning ConstantValue and the old value.
        /// </summary>
        private static void Convert(ConstantValue constantValue)
        {
            constantValue.Value = new SharedValue(constantValue, constantValue.OldValue);
        }
    }
}
