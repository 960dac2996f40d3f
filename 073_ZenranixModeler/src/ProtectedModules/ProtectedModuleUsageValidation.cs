/*
 * Decides whether a document object may reference another identifiable object through a named
 * property under the protected-module rules. It returns a Problem or None. References to objects
 * that are not documents, to system modules, or within the same module always pass. A reference to
 * a hidden element of a module exported as protected fails, with two exceptions: both modules are
 * protected solutions, or both are solution-type source modules with the origin exported as
 * protected. A failure yields an error placed at the property and the destination, plus a fix that
 * sets the destination to API when it has an export level.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using System;
using Zenranix.Common;

namespace Zenranix.Modeler.ProtectedModules
{
    [Service]
    public class ProtectedModuleUsageValidation : IProtectedModuleUsageValidation
    {
        public Option<Problem> ValidateUsage(IDocumentObject originDocumentObject, string propertyName, IIdentifiable destination)
        {
            // This may be null. A null origin is described as "project level documents" in CE1406.
            IModule originModule = originDocumentObject.GetModule();

            var destinationDocumentObject = destination as IDocumentObject;
            if (destinationDocumentObject == null)
            {
                return Option.None;
            }
            IModule destinationModule = destinationDocumentObject.GetModule();

            // Filter common:
            if (destinationModule != null && destinationModule.Type == ModuleType.System)
            {
                return Option.None;
            }
            // When both modules are null, this also counts as the same module, so references
            // between module-less objects pass.
            if (originModule == destinationModule)
            {
                return Option.None;
            }

            // Filter acceptable:
            if (destinationModule?.ModuleSettings.ExportLevel == ModuleExportLevel.Protected && GetExportLevel(destinationDocumentObject) == ExportLevel.Hidden)
            {
                // Example: a protected solution module that references a hidden element of another
                // protected solution module returns None here.
                if (originModule != null && originModule.Type == ModuleType.Protected && originModule.ModuleSettings.ProtectedModuleType == ProtectedModuleType.Solution
                    && destinationModule != null && destinationModule.Type == ModuleType.Protected && destinationModule.ModuleSettings.ProtectedModuleType == ProtectedModuleType.Solution)
                {
                    return Option.None;
                }
                // A source (app) module exported as a protected solution may likewise use hidden elements
                // of a source module whose protected type is Solution.
                if (originModule != null && originModule.Type == ModuleType.Source && originModule.ModuleSettings.ExportLevel == ModuleExportLevel.Protected && originModule.ModuleSettings.ProtectedModuleType == ProtectedModuleType.Solution
                    && destinationModule != null && destinationModule.Type == ModuleType.Source && destinationModule.ModuleSettings.ProtectedModuleType == ProtectedModuleType.Solution)
                {
                    return Option.None;
                }
                Problem problem;
                // A source-module destination gets CE1406, which names the module kinds on both
                // sides. Any other destination gets the usage-check error CE1613.
                if (destinationModule != null && destinationModule.Type == ModuleType.Source)
                {
                    // The origin is described through its selectable element, without a trailing
                    // dot, because it is placed inside the CE1406 sentence.
                    LocalizableString originDescription = originDocumentObject.GetSelectableElement().GetDescription(terminateWithDot: false);
                    LocalizableString destinationDescription = destinationDocumentObject.GetDescription();
                    string originDescriptionType = GetModuleDescription(originModule);
                    string destinationDescriptionType = GetModuleDescription(destinationModule);
                    problem = new Problem(ProblemSeverity.Error, ProblemDescriptions.CE1406__NOT_ALLOWED_BECAUSE_ONLY_PROTECTED_MODULES_ALLOWED_REFERENCE_ELEMENTS(originDescription, destinationDescription, originDescriptionType, ExportLevel.Hidden.GetCaption().ToLower(), destinationDescriptionType));
                }
                else
                {
                    LocalizableString destinationDescription = destinationDocumentObject.GetDescription(DescriptionType.Type, terminateWithDot: true);
                    problem = new Problem(ProblemSeverity.Error, ProblemDescriptions.CE1613__SELECTED__USAGE_CHECK(destinationDescription, destination.Identifier.ToString(), "no longer exists."));
                    problem.AtProperty(originDocumentObject, propertyName);
                }
                problem.AtProperty(originDocumentObject, propertyName).At(destinationDocumentObject);

                // Only destinations that carry an export level get the fix. Others reach this
                // point through GetExportLevel's Hidden default but have no setting to change.
                if (destinationDocumentObject is IHasExportLevel destinationWithExportLevel)
                {
                    problem.AddTasks((ITaskRegistry r, IUpdaterFactory u) => ProtectedModuleCheckUtil.SetExportLevelForTarget(r, u, destinationWithExportLevel));
                }

                return problem;
            }

            // No problem.
            return Option.None;
        }

        /// <summary>
        /// Examples: a Source export level gives "app modules", a protected AddOn gives "add-on
        /// modules", and any other module gives "solution modules".
        /// </summary>
        static String GetModuleDescription(IModule module)
        {
            if (module == null)
                return "project level documents";
            return (module.ModuleSettings.ExportLevel == ModuleExportLevel.Source ? "app" :
                 (module.ModuleSettings.ProtectedModuleType == ProtectedModuleType.AddOn ? "add-on" : "solution")) + " modules";
        }

        /// <summary>
        /// Objects that do not implement IHasExportLevel are reported as Hidden.
        /// </summary>
        private static ExportLevel GetExportLevel(IDocumentObject documentObject)
        {
            var element = documentObject as IHasExportLevel;
            return element?.ExportLevel ?? ExportLevel.Hidden;
        }
    }
}
