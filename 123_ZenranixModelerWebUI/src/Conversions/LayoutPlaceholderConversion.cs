/*
 * Renames each layout's three old placeholders to the fixed names Main, Save and Cancel, and skips
 * system projects. Before a placeholder takes a fixed name, any element in the layout that already
 * has that name is moved to a unique name derived from it plus "_Converted". Renaming a
 * placeholder also repoints every matching usage identifier in the project. The three calls run in
 * order, so a clash handled for Main updates the stored old names read by the Save and Cancel
 * calls.
 */
using System.Linq;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls;

namespace Zenranix.Modeler.WebUI.Conversions
{
    class LayoutPlaceholderConversion : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "LayoutPlaceholderConversion"; }
        }


        public override void Convert(IProject project)
        {
            if (project.IsSystemProject)
                return;

            foreach (var layout in ProjectUtil.GetDocuments<Layout>(project, false, true))
            {
                ConvertPlaceholder(project, layout, layout.OldMainPlaceholderName, "Main");
                ConvertPlaceholder(project, layout, layout.OldAcceptPlaceholderName, "Save");
                ConvertPlaceholder(project, layout, layout.OldCancelPlaceholderName, "Cancel");
            }
        }


        private static void ConvertPlaceholder(IProject project, Layout layout, string oldName, string newName)
        {
            var existing = layout.GetAllStorageObjects<INamedElement>().FirstOrDefault(e => e.Name == newName);

            if (existing != null)
            {
                var existingNames = layout.GetAllStorageObjects<INamedElement>().Select(e => e.Name);
                // The candidate name is newName plus "_Converted". It is checked against this
                // layout's element names and against placeholder identifiers built from each name.
                var newNameForExisting = project.CollectUsages().GetUniqueName(newName + "_Converted", existingNames, name => new PlaceholderIdentifier(layout.Identifier, name));
                RenameElement(project, existing, newNameForExisting);

                // If the displaced element was one of the old placeholders, its stored old name is
                // updated so later calls still find it. For example, OldAcceptPlaceholderName
                // "Main" takes the converted name before the Save call runs.
                if (layout.OldMainPlaceholderName == newName)
                    layout.OldMainPlaceholderName = newNameForExisting;
                if (layout.OldAcceptPlaceholderName == newName)
                    layout.OldAcceptPlaceholderName = newNameForExisting;
                if (layout.OldCancelPlaceholderName == newName)
                    layout.OldCancelPlaceholderName = newNameForExisting;
                // Covers a placeholder that already has its target name. For example, with oldName
                // "Main", it was just renamed to the converted name, so it is found under that
                // name and renamed back to Main.
                if (oldName == newName)
                    oldName = newNameForExisting;
            }

            var oldPlaceholder = layout.GetPlaceholder(oldName);
            // If no placeholder has the old name, only the clash rename above takes effect.
            if (oldPlaceholder != null)
                RenameElement(project, oldPlaceholder, newName);
        }


        private static void RenameElement(IProject project, INamedElement element, string newName)
        {
            // Only placeholders have their usages repointed; other named elements just get the new
            // name.
            if (element is Placeholder placeholder)
            {
                var oldPlaceholderId = placeholder.Identifier;
                // The new identifier pairs the owning layout's identifier with the new name. The
                // form is cast to Layout to get that identifier.
                var newPlaceholderId = new PlaceholderIdentifier(((Layout)(object)placeholder.GetForm()).Identifier, newName);

                var usages = project.CollectUsages().GetAllUsages().SelectMany(u => u.ToplevelIdentifiers).Where(i => i.Equals(oldPlaceholderId));
                foreach (var usage in usages)
                    usage.MakeIdenticalTo(newPlaceholderId);
            }

            // The name changes only after the usages were moved, because oldPlaceholderId was read
            // while the old name still applied.
            element.Name = newName;
        }
    }
}
