/*
 * One-time conversion that makes the placeholder whose old type is Content the main placeholder of
 * its layout.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls
{
    internal class PlaceholderTypeConversion : IOneTimeConversion
    {
        public string Name
        {
            get { return "PlaceholderTypeConversion"; }
        }

        /// <summary>
        /// The conversion mode is ignored; both overloads do the same work.
        /// </summary>
        public void Convert(IProject project, ConversionMode mode)
        {
            Convert(project);
        }

        public void Convert(IProject project)
        {
            foreach (var placeholder in
                project.GetAllStorageObjects<Placeholder>().Where(p => p.OldType == OldPlaceholderType.Content))
            {
                // Placeholders whose document is not a Layout are skipped. If a layout has several
                // Content placeholders, the last one enumerated is kept.
                var layout = placeholder.GetDocument() as Layout;
                if (layout != null)
                    layout.MainPlaceholderId = placeholder.Identifier;
            }
        }
    }
}
