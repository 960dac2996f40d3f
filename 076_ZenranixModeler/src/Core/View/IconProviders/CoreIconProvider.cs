/*
 * Supplies icons for the core project element types through a fixed type-to-icon table. Lookup
 * goes through a dictionary keyed by Type, so each listed class needs its own entry; several types
 * share one icon, such as both settings types, both security types and both role types.
 */
using Eto.Drawing;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.RegularExpressions;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.IconProviders
{
    [Service]
    public class CoreIconProvider : TypeIconProvider
    {
        public CoreIconProvider()
        {
            // The table is built once in the constructor; no image table is given, so GetImage
            // finds no entry for any of these types.
            IconMapping = new Dictionary<Type, Image>
            {
                {typeof(ProjectConversion), EtoIcons.GenericObject},
                {typeof(Constant), EtoIcons.Constant},
                {typeof(Enumeration), EtoIcons.Enumeration},
                {typeof(MxImageCollection), EtoIcons.ImageCollection},
                {typeof(ModuleSecurity), EtoIcons.Key},
                {typeof(MxImage), EtoIcons.Image},
                {typeof(RegularExpression), EtoIcons.RegularExpression},
                {typeof(SystemTextCollection), EtoIcons.SystemMessage},
                {typeof(ProjectSettings), EtoIcons.Settings},
                {typeof(ModuleSettings), EtoIcons.Settings},
                {typeof(ProjectSecurity), EtoIcons.Key},
                {typeof(Folder), EtoIcons.Folder},
                {typeof(Module), EtoIcons.Module},
                {typeof(ModuleRole), EtoIcons.User},
                {typeof(UserRole), EtoIcons.User},
                {typeof(Project), EtoIcons.Project}
            };
        }

        protected override Dictionary<Type, Image> IconMapping { get; }
    }
}
