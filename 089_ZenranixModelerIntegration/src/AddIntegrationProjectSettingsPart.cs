namespace Zenranix.Modeler.Integration
{
    using System;
    using System.Collections.Generic;
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.Projects.Conversions;
    using Zenranix.Modeler.Settings;
    using Zenranix.Modeler.Utility.Collections;

    /// <summary>
    /// One time conversion to add <see cref="IntegrationProjectSettingsPart"/>.
    /// </summary>
    internal class AddIntegrationProjectSettingsPart : OneTimeConversionBase
    {
        /// <summary>
        /// Gets the name of the conversion.
        /// </summary>
        /// <value>The name of the conversion.</value>
        public override string Name
        {
            get { return "AddIntegrationProjectSettingsPart"; }
        }

        /// <summary>
        /// Performs the conversion.
        /// </summary>
        /// <param name="project">The project.</param>
        public override void Convert(IProject project)
        {
            IProjectSettings projectSettings = project.Settings;
            IntegrationProjectSettingsPart part = ProjectUtil.GetIntegrationPart(projectSettings);
            if (part != null)
            {
                projectSettings.SettingsParts.Remove(part);
            }

            // Any existing part was removed above, so the project ends up with exactly one
            // integration settings part after the add below.
            var integrationProjectSettingsPart = new IntegrationProjectSettingsPart(projectSettings);

            // Make sure the ID is set
            integrationProjectSettingsPart.ID = Storage.GuidUtil.Create(projectSettings.ID, "IntegrationProjectSettingsPart");

            projectSettings.SettingsParts.Add(integrationProjectSettingsPart);

            // FixIDs runs after the part is added to the settings, so it sees the part in its
            // final place.
            FixIDs(integrationProjectSettingsPart);
        }
    }
}
