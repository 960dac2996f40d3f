/*
 * Extension helpers for protected-module checks. CheckTypeTargetIsPublic resolves the entity or
 * enumeration that a data type points to and passes it to CheckTargetIsPublic. CheckTargetIsPublic
 * raises CE5400 when that target is hidden inside a module exported as protected. The error
 * carries a fix, built by SetExportLevelForTarget, that sets the target to API through an undoable
 * document update. IsEligibleFor and HasCorrectExportType test a module's export type against a
 * rule that one specific module may only be exported as source.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System;

namespace Zenranix.Modeler.ProtectedModules
{
    public static class ProtectedModuleCheckUtil
    {
        /// <summary>
        /// ID of the single module that IsEligibleFor restricts to the Source export type.
        /// </summary>
        private const string MY_FIRST_MODULE_GUID_STRING = "16747dc6-b6b7-42ae-aabf-255dca2aeeaf";

        public static void CheckTypeTargetIsPublic(this IProblems problems, IDocumentObject sourceObject, DataType dataType)
        {
            // The two tests are independent. A data type that is neither object, list nor
            // enumeration produces no check at all.
            if (dataType.IsObjectOrList)
            {
                IEntity entity = IdentifierUtil.Resolve<IEntity>(dataType.EntityId, sourceObject);
                problems.CheckTargetIsPublic(sourceObject, entity);
            }
            if (dataType.IsEnumeration)
            {
                IEnumeration enumeration = IdentifierUtil.Resolve<IEnumeration>(dataType.EnumerationId, sourceObject);
                problems.CheckTargetIsPublic(sourceObject, enumeration);
            }
        }

        public static void CheckTargetIsPublic(this IProblems problems, IDocumentObject sourceObject, IHasExportLevel targetObject)
        {
            // Only hidden targets can fail. For example, a target already at API returns here with
            // no error.
            if (targetObject.ExportLevel != ExportLevel.Hidden)
            {
                return;
            }

            var module = targetObject.GetModule();
            // Through the null-conditional, a target with no module compares as null, which is not
            // Protected, so it passes.
            if (module?.ModuleSettings.ExportLevel != ModuleExportLevel.Protected)
            {
                return;
            }

            LocalizableString targetDescription = targetObject.GetDescription();
            LocalizableString sourceDescription = sourceObject.GetSelectableElement().GetDescription();

            problems.AddError(ProblemDescriptions.CE5400__EXPORT_LEVEL_OF_TARGET_SHOULD_BE_EXPORT_LEVEL_BECAUSE(targetDescription, ExportLevel.API.GetCaption(), sourceDescription, ExportLevel.API.GetCaption()))
                .At(sourceObject)
                .At(targetObject)
                .AddTasks((ITaskRegistry r, IUpdaterFactory u) => SetExportLevelForTarget(r, u, targetObject));
        }

        internal static void SetExportLevelForTarget(ITaskRegistry taskRegistry, IUpdaterFactory updaterFactory, IHasExportLevel targetObject)
        {
            // The doubled braces in the interpolated string give literal {0} and {1} placeholders,
            // which I18n fills from the two arguments that follow.
            var actionLabel = Localizations.I18n($"Set export level to '{{0}}' for {{1}}", ExportLevel.API.GetCaption(), targetObject.GetDescription());
            // The registered action runs only when the task is chosen. It then sets ExportLevel to
            // API inside an update of the target's document, using the label with its first letter
            // lower-cased as the update's description.
            taskRegistry.RegisterAction(actionLabel, () =>
            {
                updaterFactory.Create(targetObject.GetProject())
                    .UpdateDocument(targetObject.GetDocument(), actionLabel.LowerCaseFirst(), () => targetObject.ExportLevel = ExportLevel.API);
            });
        }

        public static Result<Nothing, ProblemDescription> IsEligibleFor(this IModule module, ModuleExportType exportType)
        {
            // Example: that module passes with Source but returns CE3401 with AddOn or Solution.
            // Every other module passes for any export type.
            if (module.ID == new Guid(MY_FIRST_MODULE_GUID_STRING) && exportType != ModuleExportType.Source)
            {
                return NewResult.Error(ProblemDescriptions.CE3401__IMPOSSIBLE_CREATE_MODULETYPE_MODULES_FROM_MYFIRSTMODULE(exportType.ToString(), exportType.ToString()));
            }
            return NewResult.Ok();
        }

        public static Result<Nothing, ProblemDescription> HasCorrectExportType(this IModule module)
        {
            // Tests the module against the export type derived from its own settings.
            return module.IsEligibleFor(module.GetExportType());
        }
    }
}
