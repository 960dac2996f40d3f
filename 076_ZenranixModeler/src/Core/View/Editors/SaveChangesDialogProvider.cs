/*
 * Asks the user whether to save or discard a set of editors and then carries out the answer under
 * a progress dialog. SaveOrDiscardModifiedEditors keeps only the modified editors. It returns true
 * at once when there are none. Otherwise DoSaveOrDiscardEditors builds the prompt and saves or
 * discards every editor in the list. When auto-save is enabled the prompt is skipped and the
 * editors are saved. The result is false only when the user picks Cancel, so a caller can stop
 * whatever needed the editors settled.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Core.View.Editors
{
    [Service]
    internal class SaveChangesDialogProvider : ISaveChangesDialogProvider
    {
        private readonly IProjectManager projectManager;
        private readonly IProgressDialog progressDialog;
        private readonly IDialogs dialogs;
        private readonly IModelerSettingsManager modelerSettingsManager;

        public SaveChangesDialogProvider(IProjectManager projectManager, IProgressDialog progressDialog, IDialogs dialogs, IModelerSettingsManager modelerSettingsManager)
        {
            this.projectManager = projectManager;
            this.progressDialog = progressDialog;
            this.dialogs = dialogs;
            this.modelerSettingsManager = modelerSettingsManager;
        }

        public bool SaveOrDiscardModifiedEditors(IEnumerable<ITabbedEditor> editors)
        {
            var modifiedEditors = editors.Where(editor => editor.IsModified).ToList();

            // With no modified editors nothing is shown and the result is true.
            return !modifiedEditors.Any() || DoSaveOrDiscardEditors(modifiedEditors);
        }

        private bool DoSaveOrDiscardEditors(IList<ITabbedEditor> editors)
        {
            LocalizableString title;
            var details = LocalizableString.Empty;

            var tabbedEditors = editors.ToList();

            var editorsCount = tabbedEditors.Count;
            // One editor gets its title inside the question itself. Several editors get a generic
            // question, with their titles listed one per line in the details.
            if (editorsCount == 1)
            {
                title = Localizations.I18n("Do you want to save the changes to {0}?", tabbedEditors.Single().Title);
            }
            else
            {
                title = Localizations.I18n("Do you want to save the changes to the following documents?");
                details = tabbedEditors.Select(editor => editor.Title).Separated("\n");
            }

            // The pointer lets the dialog read and write the auto-save setting. Once that setting
            // is on, later calls save without asking.
            var saveChangesResult = modelerSettingsManager.Settings.EnableAutoSave
                ? SaveChangesResult.Save
                : SaveChangesDialog.Show(title, details, dialogs, new PointerBase<bool>(() => modelerSettingsManager.Settings.EnableAutoSave, e => modelerSettingsManager.Settings.EnableAutoSave = e));

            switch (saveChangesResult)
            {
                case SaveChangesResult.Save:
                    progressDialog.Do(true, false, info =>
                    {
                        var completed = 0;
                        // Total is one more than the editor count so the final project-file
                        // notification counts as a step. Example: with 3 editors, progress goes
                        // 1/4, 2/4, 3/4, then 4/4 after RaiseProjectFileChanged.
                        var total = editorsCount + 1;
                        var documents = new List<IDocument>();
                        foreach (var editor in tabbedEditors)
                        {
                            // Editors backed by an IDocument save without raising their own
                            // events. Those documents are collected and announced together in a
                            // single RaiseProjectFileChanged call. Any other document raises its
                            // events during its own save.
                            var raiseEvents = true;
                            if (editor.Document is IDocument document)
                            {
                                documents.Add(document);
                                raiseEvents = false;
                            }

                            editor.Save(info, raiseEvents);
                            info.ReportProgress(++completed, total);
                        }

                        projectManager.RaiseProjectFileChanged(documents, info);

                        info.ReportProgress(total, total);
                    });
                    break;
                case SaveChangesResult.Discard:
                    progressDialog.Do(false, false, info =>
                    {
                        foreach (var editor in tabbedEditors)
                        {
                            editor.Discard(info);
                        }
                    });
                    break;
                // Cancel returns false before anything is saved or discarded.
                case SaveChangesResult.Cancel:
                    return false;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return true;
        }
    }
}
