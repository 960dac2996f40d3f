/*
 * Turns a microflow that is called only from action buttons into a nanoflow and repoints those
 * buttons to it. CanFix finds the microflow in one of two ways: straight from a document location,
 * or through a button's call action. It accepts the microflow only when every usage is a call from
 * a button. Fix creates the nanoflow in the microflow's folder and swaps each button's action
 * inside one updater step per document. It then either deletes the microflow or renames it and
 * sets its return type to Void, depending on UserFixChoice.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Fixers;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.ActionButtons;
using DIContainer = Zenranix.Modeler.Utility.DIContainer; // DIContainer.ServiceLocator

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Fixers.Performance.Microflow.MXP006
{
    using Microflow = Zenranix.Modeler.Microflows.Microflow;
    [Service]
    class MXP006MicroflowConvertibleToNanoflowFixer : FixerBase, IMXP006MicroflowConvertibleToNanoflowFixer
    {
        /// <summary>
        /// Supplies the NanoflowCreator and UpdaterFactory that Fix uses.
        /// </summary>
        private readonly IMXP006Context mxp006Context;

        /// <summary>
        /// AllUsagesAreActionButtons reads Usages from this, so it must be assigned before CanFix
        /// runs.
        /// </summary>
        public BestPracticeBotContext BestPracticeBotContext { get; set; }

        public MXP006MicroflowConvertibleToNanoflowFixer(IMXP006Context mxp006Context)
        {
            this.mxp006Context = mxp006Context;
        }

        public string Description => "Maia: Convert the Microflow Call activity to a Nanoflow Call";
        public string ShortDescription => "Fix";
        /// <summary>
        /// Offers the choice stored in UserFixChoice; when that choice is true, Fix deletes the
        /// microflow instead of renaming it.
        /// </summary>
        public Option<string> UserOptionMessage => "Delete the microflow after converting";
        public override FixerUndoMode UndoMode => FixerUndoMode.Undo;

        protected override bool CanFix(ILocation location)
        {
            Option<Microflow> microflow = GetMicroflow(location);
            // HasValue is checked first, so Value is only read when a microflow was found.
            return microflow.HasValue && AllUsagesAreActionButtons(microflow.Value);
        }

        private Option<Microflow> GetMicroflow(ILocation location)
        {
            // A location that points at the microflow itself is used directly; otherwise the
            // button's call action leads to it.
            if (location is DocumentLocation doc && doc.Object is Microflow microflow1)
                return microflow1;

            Option<CallMicroflowClientAction> callAction = GetMicroflowCallAction(location);
            if (callAction.HasValue)
            {
                IProject project = callAction.Value.GetProject();
                // Resolves the called microflow by its identifier, giving None when no document
                // matches.
                return GetMicroflowViaCallLocation(callAction.Value.MicroflowSettings.MicroflowId, project);
            }

            return Option.None;
        }

        private Option<CallMicroflowClientAction> GetMicroflowCallAction(ILocation location)
        {
            if (location is DocumentLocation doc)
            {
                // Only buttons whose action is a microflow call match; any other button or action
                // gives None.
                if (doc.Object is ActionButton {Action: CallMicroflowClientAction microflowAction})
                    return microflowAction;
            }
            return Option.None;
        }

        private Microflow GetMicroflow(BestPracticeBotRecommendation recommendation)
        {
            // Single throws unless the recommendation's fixable locations hold exactly one
            // microflow document.
            ILocation microflowDocumentLocation = FixableLocations(recommendation)
                .Single(l => l is DocumentLocation doc && doc.Document is Microflow);
            if (microflowDocumentLocation is DocumentLocation doc)
                if (doc.Document is Microflow microflow)
                    return microflow;
            throw new System.InvalidOperationException("Expected exactly 1 Microflow in the list of Locations");
        }

        private Option<Microflow> GetMicroflowViaCallLocation(MicroflowIdentifier microflowId, IProject project)
        {
            // Searches every module type, including both app store filters.
            IEnumerable<Microflow> microflows = project.GetDocuments<Microflow>(ModuleTypeFilter.All, AppStoreModuleFilter.Both, false).Where(m => m.Identifier == microflowId);
            // If several microflows share the identifier, the first one found is returned.
            return microflows.Any() ? microflows.First() : Option.None;
        }

        private bool AllUsagesAreActionButtons(Microflow microflow)
        {
            IList<Usage> usages = BestPracticeBotContext.Usages.FindUsagesOf(microflow, microflow.Identifier);
            // Wraps each usage origin in a DocumentLocation and counts the origins that resolve to
            // a microflow call held by an action button.
            int callSiteCount = usages
                .Select(usage => usage.Origin)
                .Select(origin => new DocumentLocation(origin, origin.GetDescription(DescriptionType.Instance)))
                .Select(GetMicroflowCallAction)
                .Where(c => c.HasValue && c.Value.Container is ActionButton)
                .Select(c => (callSite: c.Value, button: c.Value.Container as ActionButton))
                .Count();
            // For example, 3 usages where 2 are buttons and 1 is elsewhere gives 2 != 3, so false;
            // with no usages, 0 == 0 gives true.
            return callSiteCount == usages.Count;
        }

        public IBestPracticeBotFixResult Fix(BestPracticeBotRecommendation recommendation)
        {
            Microflow microflow = GetMicroflow(recommendation);
            Nanoflow nanoflow = mxp006Context.NanoflowCreator.CreateNanoflowFromMicroflow(microflow);
            IUpdater updater = mxp006Context.UpdaterFactory.Create(microflow.GetProject());
            // The nanoflow is added beside the microflow before the buttons are repointed to its
            // identifier.
            microflow.GetFolderBase().AddDocument(nanoflow, true);
            IEnumerable<string> siteNames = ReplaceCallMicroflowToCallNanoflow(recommendation, nanoflow, updater);
            // An unset choice counts as keeping the microflow.
            bool microflowIsDeleted = UserFixChoice.HasValue && UserFixChoice.Value;
            // The summary is built before deletion, while the microflow and its name are still
            // available.
            string summary = GetSummary(microflow, nanoflow, siteNames, microflowIsDeleted);
            if (microflowIsDeleted)
            {
                DeleteMicroflow(microflow);
            }
            else
            {
                // A kept microflow is renamed with a prefix and given a Void return type, each
                // change as its own updater step.
                RenameMicroflow(microflow, updater);
                UpdateEndEventOfMicroflow(microflow, updater);
            }
            // The result points at the new nanoflow's document with an empty description.
            return new BestPracticeBotFixResult(recommendation.Code, summary, new DocumentLocation(nanoflow.GetDocument(), ""));
        }

        public Option<bool> UserFixChoice { get; set; }

        private void RenameMicroflow(Microflow microflow, IUpdater updater)
        {
            updater.UpdateDocument(microflow, "ObleVio: Rename", () => microflow.ObsoleteRename(ActionMode.Do, GetUniqueMicroflowName(microflow)));
        }

        private void DeleteMicroflow(Microflow microflow)
        {
            var deleter = new Deleter(microflow);
            // The removal condition always returns true, so the deleter's unit removes the
            // microflow from its container.
            deleter.DeleteUnit(microflow, () => microflow.Container.RemoveDocument(microflow), () => true);
        }

        private void UpdateEndEventOfMicroflow(Microflow microflow, IUpdater updater)
        {
            // Sets the return type of the kept microflow to Void.
            updater.UpdateDocument(microflow, "ObleVio: Update microflow end event", () => microflow.ReturnType = DataType.Void);
        }

        private static INamedDocumentType MicroflowDocumentType => 
            DIContainer.ServiceLocator.ObsoleteResolve<DocumentTypeRegistry>().Get<Microflow>();

        private string GetUniqueMicroflowName(Microflow microflow)
        {
            string oldName = microflow.Name;
            // For example, "ACT_Save" becomes "converted_to_nanoflow_ACT_Save", and the module may
            // adjust it further to keep it unique.
            string newName = "converted_to_nanoflow_" + oldName;
            // Check the unicity only in the current MF module to increase the chance to find a proper name
            string uniqueName = microflow.GetModule().GetUniqueDocumentName(MicroflowDocumentType, newName);

            // if everything fails we need a final fallback.
            return string.IsNullOrEmpty(uniqueName) ? newName : uniqueName;
        }

        private string GetSummary(Microflow microflow, Nanoflow nanoflow, IEnumerable<string> siteNames, bool microflowIsDeleted)
        {
            StringBuilder summary = new StringBuilder()
                .AppendLine()
                .AppendLine($"- A new nanoflow was created: '{nanoflow.Name}' from '{microflow.Name}'" )
                .AppendLine("- Call sites were updated: " + string.Join(", ", siteNames));
            // The deletion line is added only when the microflow is deleted.
            if (microflowIsDeleted)
                summary.AppendLine("'" + microflow.Name + "' is deleted");

            return summary.ToString();
        }

        private IEnumerable<string> ReplaceCallMicroflowToCallNanoflow(BestPracticeBotRecommendation recommendation, Nanoflow nanoflow, IUpdater updater)
        {
            // ToList fixes the pairs before the buttons change. Re-running the query afterwards
            // would find nanoflow calls and drop every site, both from the grouping and from the
            // names returned.
            IEnumerable<(CallMicroflowClientAction callSite, ActionButton button)> callSitesAndButtons = FixableLocations(recommendation)
                .Select(GetMicroflowCallAction)
                .Where(c => c.HasValue && c.Value.Container is ActionButton)
                .Select(c => (callSite: c.Value, button: c.Value.Container as ActionButton))
                .ToList();

            callSitesAndButtons
                .GroupBy(c => c.callSite.GetDocument())
                .ForEach(g =>
                {
                    IDocument document = g.Key;
                    updater.UpdateDocument(document, "Assist: Convert call Microflow to call Nanoflow", 
                        () => g.ForEach(callSiteAndButton =>
                        {
                            (CallMicroflowClientAction callSite, ActionButton button) = callSiteAndButton;
                            // The new action is created on the old call's container, which is the
                            // button, and points at the nanoflow's identifier.
                            CallNanoflowClientAction callNanoflow = new CallNanoflowClientAction(callSite.Container) { NanoflowId = nanoflow.Identifier };
                            button.Action = callNanoflow;
                        }));
                });

            // Returns one button name per call site for the summary, so a button name appears once
            // for each site it covers.
            return callSitesAndButtons.Select(c => c.button.Name);
        }
    }
}
