namespace Zenranix.Modeler.Integration {
    using System.Collections.Generic;
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.Projects.Conversions;

    /// <summary>
    /// Convert paths with choice to paths that select all option of the choice
    /// For example, a path "KC/KC.Store" with choice will be converted to "KC/KC.Store/_STORE_CHOICE and KC/KC.Store/_BOOK_CHOICE
    /// </summary>
    public class ConvertChoicePath : OneTimeConversionBase {
        public override string Name {
            get {
                return "ConvertChoicePath";
            }
        }
        public override void Convert(IProject project) {
            // Get all export mapping
            IEnumerable<ExportMapping> exportMappings = project.GetDocuments<ExportMapping>(false, true);
            foreach (ExportMapping exportMapping in exportMappings) {
                foreach (var rootMappingElement in exportMapping.RootMappingElements) {
                    ConvertPath(rootMappingElement);
                }
            }
        }

        private void ConvertPath(IMappingElement mappingElement) {
            ///check if the mapping element is in a choice group
            for (var tmpElement = mappingElement; tmpElement != null; tmpElement = tmpElement.Parent) {
                // Every choice ancestor, and the element itself if it is a choice, gets its own
                // inserted step, so an element nested in two choice groups receives two
                // insertions, from the innermost group outward.
                if (tmpElement.ElementType == ElementType.Choice) {
                    // The choice's path is stripped of choice steps before its last step is taken
                    // as the insertion point.
                    var lastStep = tmpElement.Path.GetPathWithoutChoice().LastStep;
                    var newPath = mappingElement.Path.InsertChoiceStepAfter(lastStep);
                    mappingElement.Path = newPath;
                }
            }
            //check if the mapping element has child
            IObjectMappingElement parentMappingElement = mappingElement as IObjectMappingElement;
            if (parentMappingElement == null) {
                return;
            }
            var children = parentMappingElement.Children;
            foreach (var child in children) {
                // Children are converted after their parent.
                ConvertPath(child);
            }
        }
    }
}
