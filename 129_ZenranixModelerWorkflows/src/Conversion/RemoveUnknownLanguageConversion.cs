/*
 * Cleans translated texts across a project in one pass. Every text collected from modules, and
 * from documents with user interface texts, loses each translation whose language code is not a
 * predefined language. Then task-page buttons that set a task outcome and have no caption in the
 * project's default language get the outcome value as that caption. Languages are pruned before
 * captions are filled, so a caption written here in the default language is not removed by the
 * pruning step, even when that code is not a predefined one.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.ActionButtons;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Workflows.Pages.Actions;

namespace Zenranix.Modeler.Workflows.Conversion
{
    public class RemoveUnknownLanguageConversion : OneTimeConversionBase
    {
        public override string Name => "RemoveUnknownLanguageConversion";

        public override void Convert(Core.IProject project)
        {
            RemoveUnknownLanguages(project);
            FixEmptyCaptionButtons(project);
        }

        private static void FixEmptyCaptionButtons(Core.IProject project)
        {
            string activeLanguageCode = project.Settings.LanguageSettings.DefaultLanguageCode;

            foreach (Model.Workflow wf in project.GetDocuments<Model.Workflow>(ModuleTypeFilter.All, AppStoreModuleFilter.Exclude))
            {
                foreach (OldUserTask ut in wf.GetAllStorageObjects<OldUserTask>())
                {
                    if (ut.TaskPage.HasValue)
                    {
                        Zenranix.Modeler.Projects.Postprocessing.Postprocessor.PostprocessElementTreeStatic(ut.TaskPage.Value);
                        // The filter admits only outcome buttons whose caption in the default
                        // language is empty, so a button that already has a caption is left alone;
                        // because of the filter, the as-cast inside the loop cannot yield null.
                        foreach (ActionButton actionButton in ut.TaskPage.Value.GetAllStorageObjects<ActionButton>().Where(a => a.Action is SetTaskOutcomeClientAction && a.Caption.TemplateText.IsEmpty(activeLanguageCode)))
                        {
                            // For example, an uncaptioned button whose action has the outcome
                            // value Approve gets the caption Approve in the default language only;
                            // other languages stay untouched.
                            actionButton.Caption.TemplateText.Set(activeLanguageCode, (actionButton.Action as SetTaskOutcomeClientAction)?.OutcomeValue);
                        }
                    }
                }
            }
        }

        private static void RemoveUnknownLanguages(Core.IProject project)
        {
            // Modules and qualifying documents are merged as IStorageUnit, so one SelectMany
            // gathers all of their text occurrences into a single list.
            List<TextOccurrence> texts = project.GetOrderedModules(ModuleTypeFilter.All, AppStoreModuleFilter.Exclude)
                                                .Concat<IStorageUnit>(project.ProjectDocuments.Where(d => d.Type.HasUserInterfaceTexts))
                                                .SelectMany(unit =>
                                                            {
                                                                TextOccurrences collection = new TextOccurrences(null);
                                                                Zenranix.Modeler.Texts.TextProviderUtil.CollectTexts(unit, collection);
                                                                return collection.Occurrences;
                                                            })
                                                .ToList();

            IEnumerable<string> languageCodes = Language.PredefinedLanguages.Select(language => language.Code);
            texts.ForEach(occurrence =>
                          {
                              // The codes to drop are copied into a list before Delete runs, so
                              // the translation collection is not changed while it is being
                              // enumerated. A text with one predefined and one unknown translation
                              // keeps only the first.
                              occurrence.Text.Items.Where(translation => !languageCodes.Contains(translation.LanguageCode))
                                        .Select(translation => translation.LanguageCode)
                                        .ToList()
                                        .ForEach(occurrence.Text.Delete);
                          });
        }
    }
}
