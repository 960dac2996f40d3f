/*
 * Runs a dialog that applies a move, copy, swap or delete between two language codes to every text
 * inside the text containers the user checks. ShowDialog resets the chosen operation and
 * languages, then builds one Row per text container of the current project, each holding its text
 * occurrences and a per-language item count, plus the set of all language codes. CollectControls
 * turns that state into a checkbox grid with one count column per language, and into radio buttons
 * and combo boxes bound to the operation, srcCode and dstCode fields. On Apply, the applicable
 * occurrences of the checked rows are grouped by document and each document is changed through an
 * updater. The state is then reset and collected again, so the rows and counts are rebuilt from
 * the updated texts.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Utility.Progress;
#endregion

namespace Zenranix.Modeler.Texts
{
    [Service]
    public class LanguageOperationsDialog: DefaultFormSpec, ILanguageOperationsDialog
    {
        enum OperationEnum
        {
            Move,
            Copy,
            Swap,
            Delete,
        }

        #region  constructors

        /// <summary>
        /// Calling ResetUI here makes Move the operation and leaves both languages unset before any
        /// control is built.
        /// </summary>
        public LanguageOperationsDialog(ITextContainerProvider textContainerProvider, IUpdaterFactory updaterFactory, IProjectManager projectManager)
        {
            this.textContainerProvider = textContainerProvider;
            this.updaterFactory = updaterFactory;
            this.projectManager = projectManager;
            ResetUI();
        }

        #endregion

        private readonly ITextContainerProvider textContainerProvider;
        private readonly IUpdaterFactory updaterFactory;
        private readonly IProjectManager projectManager;

        /// <summary>
        /// Replaced by each ReallyCollectInfo call; the grid reads it through a lambda, so it sees
        /// the current list.
        /// </summary>
        private List<Row> rows;
        /// <summary>
        /// Project languages plus every code that occurs in any item, so languages left over in
        /// texts but missing from the project settings still get a column and can be chosen.
        /// </summary>
        private HashSet<string> allLanguageCodes;
        private OperationEnum operation;
        /// <summary>
        /// Null means no language is chosen yet, which the combo-box validators report as an error.
        /// </summary>
        private string srcCode, dstCode;

        #region FormSpec implementation

        public override String Title
        {
            get { return "Language Operations"; }
        }

        public override string OkButtonCaption
        {
            get { return "Apply"; }
        }

        public override string CancelButtonCaption
        {
            get { return "Close"; }
        }

        public override bool OnOKPressed()
        {
            return ApplyOperation();
        }

        #endregion

        #region ILanguageOperationsDialog implementation

        /// <summary>
        /// Reset and collection must come before showing, because CollectControls reads
        /// allLanguageCodes and the operation to decide which controls exist.
        /// </summary>
        public void ShowDialog()
        {
            ResetUI();
            CollectInfo();
            DialogUtils.ShowDialog(this);
        }

        public override int Width
        {
            get { return 800; }
        }

        #endregion

        private void ResetUI()
        {
            operation = OperationEnum.Move;
            srcCode = dstCode = null;
        }

        private void CollectInfo()
        {
            ProgressUtil.Do("Collecting information...", ReallyCollectInfo);
        }

        private void ReallyCollectInfo()
        {
            rows = textContainerProvider.GetTextContainers(projectManager.Project).Select(tc => new Row(tc)).ToList();
            // Example: project languages en_US and nl_NL, with some item in de_DE, give the set
            // {en_US, nl_NL, de_DE}; the set removes codes that appear in both sources.
            allLanguageCodes = GetProjectLanguageCodes().Concat(rows.SelectMany(r => r.ItemCount.Keys)).ToSet();
        }

        /// <summary>
        /// Returns null when no project is open.
        /// </summary>
        private IList<string> GetProjectLanguageCodes()
        {
            IProject project = projectManager.Project;
            if (project == null)
            {
                return null;
            }
            return project.Settings.LanguageSettings.Languages.Select(l => l.Code).ToList();
        }

        public override void CollectControls(IGroup properties, IUIFrameworkForm uiForm)
        {
            GroupBoxSpec selectionGroup = properties.AddGroupBox("Selection");
            selectionGroup.AddLabel("Please select the documents and/or modules that you want to update.");
            // Apply is only accepted once at least one row has its check box ticked.
            selectionGroup.AddGrid("Selection", () => rows, InitGrid, 250)
                .InitLambdaTarget(allLanguageCodes.CommaSeparated())
                .Validate(() => rows.Any(r => r.Checked)
                               ? null
                               : Validation.FromString(ValidationType.Error, "Please select at least one row using the check boxes."))
                .Resizable(true)
                ;

            // allLanguageCodes contains every project code, so a larger count means some code
            // occurs only in items.
            if (GetProjectLanguageCodes().Count < allLanguageCodes.Count)
            {
                selectionGroup.AddLabel("Note: The columns of languages for which there are items but which are not included in the project are gray.");
            }

            CollectOperationProperties(properties.AddGroupBox("Operation"));
        }

        private void InitGrid(Controls.Grids.IEtoGridConfig<Row> config)
        {
            config.MultiSelect = true;
            config.AddCheckBoxColumn("", 24, r => r.Checked).Set((r, v) => r.Checked = v).FixedWidth(true).Frozen(true);
            // The check box, icon and name columns are frozen and fixed-width so they stay visible
            // while the language columns scroll.
            config.AddIconColumn("", 24, r => Theming.ImageConverter.ToEtoImage(r.Image)).BackColor(r => Eto.Drawing.Colors.White).FixedWidth(true).Frozen(true);
            config.AddTextColumn("Name", 160, r => r.Name).BackColor(r => Eto.Drawing.Colors.White).FixedWidth(true).Frozen(true);
            IList<string> projectLanguageCodes = GetProjectLanguageCodes();
            // Each iteration adds a column whose lambdas capture that iteration's languageCode, so
            // every column shows counts and colour for its own language.
            foreach (string languageCode in allLanguageCodes)
            {
                config.AddTextColumn(GetLanguageDescription(languageCode), 160, r => GetCount(r, languageCode))
                    .BackColor(r => Eto.Drawing.Color.FromArgb(GetBackColor(projectLanguageCodes, languageCode).ToArgb()))
                    .FixedWidth(true)
                    ;
            }
        }

        /// <summary>
        /// Gives "-" when the row has no item in that language; a stored count is never zero,
        /// because counts come from grouping existing items.
        /// </summary>
        private static string GetCount(Row row, string languageCode)
        {
            if (!row.ItemCount.ContainsKey(languageCode))
            {
                return "-";
            }
            return row.ItemCount[languageCode].ToString();
        }

        /// <summary>
        /// Languages that are not in the project settings are drawn gray.
        /// </summary>
        private static Color GetBackColor(ICollection<string> projectLanguageCodes, string languageCode)
        {
            if (!projectLanguageCodes.Contains(languageCode))
            {
                return Color.LightGray;
            }
            return Color.White;
        }

        private void CollectOperationProperties(IGroup properties)
        {
            KeyValueList<OperationEnum> operations = KeyValueList.FromEnum<OperationEnum>();
            // The info label and the names of the language fields below are chosen from the value
            // of operation at the moment these controls are built.
            properties.AddRadioButtons("Operation", operations.Values, operations.FindKey, false)
                .Get(() => operation)
                .Set(v => operation = v)
                ;

            CollectOperationInfoProperty(properties);

            string srcPropName = GetSourcePropertyName(), dstPropName = GetDestinationPropertyName();

            // Both combo boxes offer the same list: each code shown by its description.
            KeyValueList<string> codeToDisplayable = KeyValueList.FromList(allLanguageCodes, GetLanguageDescription);

            properties.AddComboBox(srcPropName, codeToDisplayable.Values, codeToDisplayable.FindKey)
                .Get(() => srcCode)
                .Set(v => srcCode = v)
                .Validate(() => srcCode == null
                                ? Validation.FromString(ValidationType.Error, "Please select a language.")
                                : null)
                ;

            // Delete gives an empty destination name, so no destination combo box is added for it.
            if (!string.IsNullOrEmpty(dstPropName))
            {
                properties.AddComboBox(dstPropName, codeToDisplayable.Values, codeToDisplayable.FindKey)
                    .Get(() => dstCode)
                    .Set(v => dstCode = v)
                    .Validate(() =>
                    {
                        // Delete needs no destination; every other operation needs one that
                        // differs from the source.
                        if (operation != OperationEnum.Delete)
                        {
                            if (dstCode == null)
                            {
                                return Validation.FromString(ValidationType.Error, "Please select a language.");
                            }

                            if (dstCode == srcCode)
                            {
                                return Validation.FromString(ValidationType.Error, "Please select a different language.");
                            }
                        }
                        return null;
                    })
                    ;
            }
        }

        /// <summary>
        /// Falls back to a text that shows the raw code when Language.FromCode knows no language
        /// for it.
        /// </summary>
        private static string GetLanguageDescription(string languageCode)
        {
            Language language = Language.FromCode(languageCode);
            if (language != null)
            {
                return language.Description;
            }
            return "Unknown language (code '" + languageCode + "')";
        }

        private void CollectOperationInfoProperty(IGroup properties)
        {
            string text = "";
            switch (operation)
            {
                case OperationEnum.Move:
                    text = "Moving the source language to the destination language will overwrite all texts in the destination language with those in the source language; texts that were absent in the source language will be absent in the destination language. Afterwards, all texts in the source language are deleted.";
                    break;
                case OperationEnum.Copy:
                    text = "Copying the source language to the destination language will overwrite all texts in the destination language with those in the source language; texts that were absent in the source language will be absent in the destination language.";
                    break;
                case OperationEnum.Swap:
                    text = "Swapping the source language and the destination language will move all texts in the source language to the destination language and vice versa.";
                    break;
                case OperationEnum.Delete:
                    text = "Deleting a language will delete all texts in that language.";
                    break;
            }
            properties.AddLabel(text);
        }

        private string GetSourcePropertyName()
        {
            switch (operation)
            {
                case OperationEnum.Move:
                case OperationEnum.Copy:
                    return "Source language";
                case OperationEnum.Swap:
                    return "First language";
                case OperationEnum.Delete:
                    return "Language";
            }
            return "";
        }

        private string GetDestinationPropertyName()
        {
            switch (operation)
            {
                case OperationEnum.Move:
                case OperationEnum.Copy:
                    return "Destination language";
                case OperationEnum.Swap:
                    return "Second language";
                case OperationEnum.Delete:
                    return "";
            }
            return "";
        }

        /// <summary>
        /// After the update, operation goes back to Move and both languages back to null, and the
        /// rows are collected again; the method then returns false to OnOKPressed.
        /// </summary>
        private bool ApplyOperation()
        {
            ProgressUtil.Do(true, false, ReallyApplyOperation);
            ResetUI();
            CollectInfo();
            return false;
        }

        private void ReallyApplyOperation(IProgressInfo info)
        {
            List<Row> selectedRows = rows.FindAll(r => r.Checked);
            // Grouping by document lets each document be updated once with all of its occurrences,
            // even when occurrences from several checked rows belong to the same document.
            Dictionary<IDocument, List<TextOccurrence>> occurrencesPerDocument = new Dictionary<IDocument, List<TextOccurrence>>();
            foreach (Row row in selectedRows)
            {
                CollectOccurrencesPerDocument(occurrencesPerDocument, row);
            }
            // Example: Swap yields "swap language".
            string actionVerb = operation.ToString().ToLowerInvariant() + " language";
            // The updater gets only the documents that have at least one applicable occurrence,
            // and the callback changes exactly the occurrences collected for the document passed
            // to it.
            updaterFactory.Create(ModelerCore.Instance.Project).UpdateDocuments("Updating texts", occurrencesPerDocument.Keys, actionVerb, doc =>
            {
                foreach (TextOccurrence occurrence in occurrencesPerDocument[doc])
                {
                    PerformOperation(occurrence);
                }
            }, true, info);
        }

        /// <summary>
        /// The Text methods do the actual work; this method only chooses which one to call, using
        /// the current srcCode and dstCode.
        /// </summary>
        private void PerformOperation(TextOccurrence occurrence)
        {
            Text text = occurrence.Text;
            switch (operation)
            {
                case OperationEnum.Copy:
                    text.Copy(srcCode, dstCode);
                    break;
                case OperationEnum.Move:
                    text.Move(srcCode, dstCode);
                    break;
                case OperationEnum.Swap:
                    text.Swap(srcCode, dstCode);
                    break;
                case OperationEnum.Delete:
                    text.Delete(srcCode);
                    break;
            }
        }

        private void CollectOccurrencesPerDocument(Dictionary<IDocument, List<TextOccurrence>> occurrencesPerDocument, Row row)
        {
            foreach (TextOccurrence occurrence in row.Occurrences.Where(IsOccurrenceApplicable))
            {
                IDocument doc = occurrence.Document;
                if (!occurrencesPerDocument.ContainsKey(doc))
                {
                    occurrencesPerDocument[doc] = new List<TextOccurrence>();
                }
                occurrencesPerDocument[doc].Add(occurrence);
            }
        }

        /// <summary>
        /// Copy, move and swap also take a text that has only a destination translation, because an
        /// absent source translation still changes the destination; delete only takes texts that
        /// have a source translation.
        /// </summary>
        private bool IsOccurrenceApplicable(TextOccurrence occurrence)
        {
            switch (operation)
            {
                case OperationEnum.Copy:
                case OperationEnum.Move:
                case OperationEnum.Swap:
                    return occurrence.Text.FindTranslation(srcCode) != null || occurrence.Text.FindTranslation(dstCode) != null;
                case OperationEnum.Delete:
                    return occurrence.Text.FindTranslation(srcCode) != null;
            }
            return false;
        }

        #region nested types

        /// <summary>
        /// One grid row per text container; its occurrences and counts are gathered once, when the
        /// row is built.
        /// </summary>
        private class Row: SelectionRecord<TextContainerInfo>
        {
            public Dictionary<string, int> ItemCount { get; }
            public ReadOnlyList<TextOccurrence> Occurrences { get; }

            public Row(TextContainerInfo textContainer): base(textContainer, textContainer.Image, textContainer.Name)
            {
                Occurrences = CollectOccurrences(textContainer);
                ItemCount = CalculateItemCount(Occurrences);
            }

            private static Dictionary<string, int> CalculateItemCount(IEnumerable<TextOccurrence> occurrences)
            {
                // Example: two texts with items (en_US, nl_NL) and (en_US) give {en_US: 2, nl_NL:
                // 1}.
                return occurrences.SelectMany(occurrence => occurrence.Text.Items)
                                  .GroupBy(item => item.LanguageCode)
                                  .Select(g => new {Key = g.Key, Count = g.Count()})
                                  .ToDictionary(v => v.Key, v => v.Count);
            }

            private static ReadOnlyList<TextOccurrence> CollectOccurrences(TextContainerInfo textContainer)
            {
                // Fills a fresh TextOccurrences from the container's unit and keeps only its
                // occurrence list.
                TextOccurrences occurrences = new TextOccurrences();
                TextProviderUtil.CollectTexts(textContainer.Unit, occurrences);
                return occurrences.Occurrences;
            }
        }

        #endregion
    }
}
