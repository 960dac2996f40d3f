/*
 * Lets the user translate or replace texts across a project in one batch, grouping all text
 * occurrences by their source text in one grid and showing the occurrences of the selected row in
 * a second grid. The constructor collects the text containers, InitGridItems turns their
 * occurrences into GridItem rows, and the search box and container selection narrow the rows
 * through GetFilteredItems. Edited destinations mark rows as changed, and the batch button writes
 * them into the documents through an updater before rebuilding all rows from the model. Rows can
 * also be exported to and imported from an .xlsx sheet whose layout Export writes and Import
 * expects.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Eto;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Utility.Progress;
using OfficeOpenXml;
using Wintellect.PowerCollections;

namespace Zenranix.Modeler.Texts
{
	public sealed class BatchForm : ModelerForm
	{
		#region GridItem

		/// <summary>
		/// One grid row: a distinct source text (plus, in translation mode, its current
		/// translation) together with every occurrence of it, keyed by the container it was found
		/// in.
		/// </summary>
		class GridItem
		{
			private bool isChanged;

			private readonly string srcText;
			private string dstText;
			private readonly MultiDictionary<TextContainerInfo, TextOccurrence> containerToOccurrences;

			public GridItem(string srcText, string dstText, MultiDictionary<TextContainerInfo, TextOccurrence> containerToOccurrences)
			{
				isChanged = false;

				this.srcText = srcText;
				this.dstText = dstText;
				this.containerToOccurrences = containerToOccurrences;
			}

			public string SourceText
			{
				get { return srcText; }
			}

			public string DestinationText
			{
				get { return dstText; }
				// Assigning the same text again does not mark the row as changed, so re-importing
				// unchanged values or confirming an unchanged pop-up leaves IsChanged false.
				set
				{
					if (dstText != value)
					{
						isChanged = true;
						dstText = value;
					}
				}
			}

			public bool IsChanged
			{
				get { return isChanged; }
				set { isChanged = value; }
			}

			public MultiDictionary<TextContainerInfo, TextOccurrence> ContainerToOccurrences
			{
				get { return containerToOccurrences; }
			}

			/// <summary>
			/// Concatenates the occurrences of the given containers only, so counts and updates
			/// respect the current container selection.
			/// </summary>
			public IEnumerable<TextOccurrence> GetFilteredOccurrences(IEnumerable<TextContainerInfo> textContainers)
			{
				return textContainers.SelectMany(tc => ContainerToOccurrences[tc]);
			}
		}

		#endregion

		#region TranslationPairComparer

		/// <summary>
		/// Grouping key for InitGridItems; ordering is ordinal on source, then destination, so rows
		/// sort by source text, e.g. "Abc" comes before "abc" because 'A' (65) is below 'a' (97).
		/// </summary>
		class TranslationKey : IComparable
		{
			public TranslationKey(string sourceText, string destinationText)
			{
				SourceText = sourceText;
				DestinationText = destinationText;
			}

			public string SourceText { get; private set; }

			/// <summary>
			/// Mutable so InitGridItems can fill in an existing translation before the key is
			/// inserted into the sorted dictionary; it must not change afterwards.
			/// </summary>
			public string DestinationText { get; set; }

			public override int GetHashCode()
			{
				return SourceText.GetHashCode() ^ DestinationText.GetHashCode();
			}

			public override bool Equals(object obj)
			{
				var other = obj as TranslationKey;
				if (other == null)
					return false;

				return other.SourceText == SourceText && other.DestinationText == DestinationText;
			}

			/// <summary>
			/// Consistent with Equals: two keys compare as 0 exactly when both strings match
			/// ordinally.
			/// </summary>
			public int CompareTo(object obj)
			{
				var other = obj as TranslationKey;
				if (other == null)
					return -1;

				int result = string.CompareOrdinal(SourceText, other.SourceText);
				if (result != 0)
					return result;

				return string.CompareOrdinal(DestinationText, other.DestinationText);
			}
		}

		#endregion

		private static readonly Image OPEN_ICON = Icons.OpenDocument;
		private static readonly Image EXCEL_ICON = Icons.PageExcel;

		/// <summary>
		/// Replaced wholesale by InitGridItems after every batch run, which discards any unapplied
		/// edits.
		/// </summary>
		private List<GridItem> gridItems;

		private readonly IUpdaterFactory updaterFactory;
		private readonly IProject project;
		private readonly bool isTranslation;
		/// <summary>
		/// Language codes: srcCode selects the text rows are grouped by, dstCode the language that
		/// edits are written to.
		/// </summary>
		private readonly string srcCode;
		private readonly string dstCode;

		/// <summary>
		/// Fixed at construction; the selection below is always a subset of this list.
		/// </summary>
		private readonly IList<TextContainerInfo> allTextContainers;
		private IList<TextContainerInfo> _selectedTextContainers;

		/// <summary>
		/// Written into the first cell of an export when a filter is active and recognised on
		/// import to restore that filter.
		/// </summary>
		const string TEXT_CONTAINERS_PREFIX = "Filter: ";

		private readonly string batchAction;

		private System.ComponentModel.IContainer components;
		private Button btnBatch;
		private Button btnClose;
		private Label txtNumberOfLines;
		private Label label1;
		private TextBox txtSearchText;
		private Label lblSearch;
		private Grid grdTranslations;
		private Grid grdOccurrences;
		private Label label2;
		private Button btnEditModules;
		private TextBox txtTextContainers;
		private GroupBox groupBox1;

		/// <summary>
		/// InitializeComponent must run first because the SelectedTextContainers setter writes to
		/// txtTextContainers and refreshes the grid.
		/// </summary>
		public BatchForm(ITextContainerProvider textContainerProvider, IUpdaterFactory updaterFactory, IProject project, bool isTranslation, Language srcLanguage, Language dstLanguage)
		{
			InitializeComponent();

			if (isTranslation)
			{
				Text = "Batch translate from '" + srcLanguage.Description + "' to '" + dstLanguage.Description + "'";
				batchAction = "Translate";
			}
			else
			{
				Text = "Batch replace in '" + dstLanguage.Description + "'";
				batchAction = "Replace";
			}

			btnBatch.Text = batchAction;

			this.updaterFactory = updaterFactory;
			this.project = project;
			this.isTranslation = isTranslation;

			this.srcCode = srcLanguage.Code;
			this.dstCode = dstLanguage.Code;

			// Materialised once so all later filtering and name lookups work on the same container
			// list.
			this.allTextContainers = textContainerProvider.GetTextContainers(project).ToList();
			this.SelectedTextContainers = allTextContainers;

			InitGridItems();

			InitGrid();
			InitOccurrencesGrid();

			RefreshItems();
		}

		private IList<TextContainerInfo> SelectedTextContainers
		{
			get { return _selectedTextContainers; }
			// Every assignment updates the read-only filter box and rebuilds the main grid, so
			// callers never refresh by hand.
			set
			{
				_selectedTextContainers = value;
				txtTextContainers.Text = GetTextContainersText();
				RefreshItems();
			}
		}

		/// <summary>
		/// Returns "(none)" or "(all)" for the two edge cases, otherwise the comma-separated
		/// container names that SetEnabledModules later splits on ", " when importing.
		/// </summary>
		private string GetTextContainersText()
		{
			if (!SelectedTextContainers.Any())
				return "(none)";
			if (AllTextContainersSelected())
				return "(all)";

			return Zenranix.Modeler.Utility.EnumerableUtil.CommaSeparated(SelectedTextContainers.Select(m => m.Name));
		}

		private bool AllTextContainersSelected()
		{
			return SelectedTextContainers.UnorderedEquals(allTextContainers);
		}

		/// <summary>
		/// Builds one row per distinct key: texts whose source is missing or whitespace-only are
		/// skipped; in replace mode the key is the source alone, while in translation mode the
		/// existing translation is part of the key, so one source with two different translations
		/// becomes two rows.
		/// </summary>
		private void InitGridItems()
		{
			gridItems = new List<GridItem>();

			var data = new SortedDictionary<TranslationKey, MultiDictionary<TextContainerInfo, TextOccurrence>>();
			foreach (TextContainerInfo textContainer in this.allTextContainers)
			{
				var textOccurrences = new TextOccurrences();
				TextProviderUtil.CollectTexts(textContainer.Unit, textOccurrences);

				foreach (TextOccurrence occurrence in textOccurrences.Occurrences)
				{
					Text text = occurrence.Text;
					Translation translation = text.FindTranslation(srcCode);
					string src = translation == null ? "" : translation.Text;

					if (src.Trim() == "")
						continue;

					var translationPair = new TranslationKey(src, "");

					if (isTranslation)
					{
						Translation presentTranslation = text.FindTranslation(dstCode);
						if (presentTranslation != null)
							translationPair.DestinationText = presentTranslation.Text;
					}

					// The multi-dictionary is created without duplicate values, so the same
					// occurrence under one container is stored once.
					if (!data.ContainsKey(translationPair))
						data.Add(translationPair, new MultiDictionary<TextContainerInfo, TextOccurrence>(false));

					data[translationPair].Add(textContainer, occurrence);
				}
			}

			// The sorted dictionary yields keys in TranslationKey order, so the grid starts sorted
			// by source text.
			foreach (KeyValuePair<TranslationKey, MultiDictionary<TextContainerInfo, TextOccurrence>> v in data)
				gridItems.Add(new GridItem(v.Key.SourceText, v.Key.DestinationText, v.Value));
		}

		void InitGrid()
		{
			// The "#" column counts only occurrences in the selected containers; the destination
			// column writes through the DestinationText setter, which flags the row as changed.
			grdTranslations.Init<GridItem>(GetFilteredItems, config =>
			{
				config.EditOnEnter = false;
				config.FullRowSelect = false;

				config.AddTextColumn(GetSourceColumnCaption(), 50, i => i.SourceText);
				config.AddNumberColumn("#", 10, i => i.GetFilteredOccurrences(SelectedTextContainers).Count());
				config.AddTextColumn(GetDestinationColumnCaption(), 50, i => i.DestinationText).Set((i, v) => i.DestinationText = v);
				config.AddToolEditButton(EditInPopUp, "Edit", null).Caption("Edit in pop-up");
				config.AddToolCustomManyButton("Export to Excel...", s => Export(), null).Image(EXCEL_ICON);
				config.AddToolCustomManyButton("Import from Excel...", s => Import(), null).Image(EXCEL_ICON);
			});
			grdTranslations.SelectionChanged += config_SelectionChanged;
		}

		/// <summary>
		/// Committing the cell edit first stores any text still being typed, so the dialog starts
		/// from the current destination value.
		/// </summary>
		private void EditInPopUp(GridItem item)
		{
			grdTranslations.CommitEdit();
			var dialog = new TranslationForm(srcCode, item.SourceText, dstCode, item.DestinationText);
			if (dialog.ShowDialog("Translation", "", 640))
				item.DestinationText = dialog.DestinationText;
		}

		/// <summary>
		/// The occurrences grid depends on the selected translation row, so it is rebuilt on every
		/// selection change.
		/// </summary>
		private void config_SelectionChanged()
		{
			grdOccurrences.Rebuild();
		}

		void InitOccurrencesGrid()
		{
			grdOccurrences.Init<TextOccurrence>(GetOccurrencesGridItems, config =>
			{
				config.FullRowSelect = true;
				config.MultiSelect = false;
				config.AddTextColumn("Document", 10, o => o.Document.TypeAndName(false, true));
				config.AddTextColumn("Object", 10, o => o.SelectableElement.TypeAndName(false, true));
				config.AddToolEditButton(GoToOccurrence, "Edit", null).Caption("Show occurrence").Image(OPEN_ICON);
			});
		}

		/// <summary>
		/// Opens the document focused on the element holding the text; documents edited in a modal
		/// editor cannot be opened from this form.
		/// </summary>
		private static void GoToOccurrence(TextOccurrence occurrence)
		{
			if (!occurrence.Document.HasModalEditor())
				occurrence.Document.Edit(new FocusInfo(occurrence.SelectableElement, true), false);
			else
				Dialogs.Info("Cannot show occurrences in pop-up editors.");
		}

		private IEnumerable<TextOccurrence> GetOccurrencesGridItems()
		{
			// Occurrences are shown only when exactly one row is selected; none or several yield
			// an empty grid.
			List<object> selectedItems = grdTranslations.GetSelectedObjects();
			if (selectedItems.Count != 1)
				return Enumerable.Empty<TextOccurrence>();

			var gridItem = (GridItem)selectedItems[0];
			return gridItem.GetFilteredOccurrences(SelectedTextContainers);
		}

		private string GetSourceColumnCaption()
		{
			if (!isTranslation)
				return "Text";

			return "Source (" + Language.FromCode(srcCode).Description + ")";
		}

		private string GetDestinationColumnCaption()
		{
			if (!isTranslation)
				return "Replace with";

			return "Translation (" + Language.FromCode(dstCode).Description + ")";
		}

		/// <summary>
		/// Search is a case-insensitive substring match on the source text. The container filter is
		/// skipped when all containers are selected; otherwise a row stays if any of its containers
		/// is selected, so an empty selection leaves no rows.
		/// </summary>
		private List<GridItem> GetFilteredItems()
		{
			IEnumerable<GridItem> items = gridItems;

			if (!string.IsNullOrEmpty(txtSearchText.Text))
				items = items.Where(i => i.SourceText.ContainsIgnoreCase(txtSearchText.Text));

			if (!AllTextContainersSelected())
				items = items.Where(i => i.ContainerToOccurrences.Keys.ToSet().Overlaps(SelectedTextContainers));

			return items.ToList();
		}

		private void RefreshItems()
		{
			grdTranslations.Rebuild();
			txtNumberOfLines.Text = grdTranslations.RowCount.ToString();
		}

		/// <summary>
		/// After the run the rows are rebuilt from the model, so in translation mode rows regroup
		/// by their new translations; with no visible rows the user is told to pick containers
		/// instead.
		/// </summary>
		private void btnApply_Click(object sender, EventArgs e)
		{
			List<GridItem> filteredItems = GetFilteredItems();
			if (filteredItems.Count > 0)
			{
				RunBatch(filteredItems);
				InitGridItems();
				RefreshItems();
			}
			else
				Dialogs.Info("Please select some documents/modules to " + batchAction.ToLower() + ".");
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Closing with any changed row asks for confirmation; choosing "No" cancels the close.
		/// </summary>
		private void BatchForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			bool isChanged = gridItems.Any(item => item.IsChanged);
			var buttons = new string[] { "Yes", "No" };

			if (isChanged && Dialogs.AskWarning("Changes will be lost. Are you sure that you want to close?", buttons, "No") == "No")
				e.Cancel = true;
		}

		/// <summary>
		/// Only changed rows among the visible ones are applied, and only to occurrences in the
		/// selected containers; grouping by document lets the updater process each document once.
		/// </summary>
		private void RunBatch(List<GridItem> filteredItems)
		{
			// build dictionary: (document, occurrence)
			var translationDict = new Dictionary<IDocument, Dictionary<Text, string>>();
			foreach (GridItem gridItem in filteredItems)
			{
				if (!gridItem.IsChanged)
					continue;

				foreach (TextOccurrence occurrence in gridItem.GetFilteredOccurrences(SelectedTextContainers))
				{
					if (!translationDict.ContainsKey(occurrence.Document))
						translationDict.Add(occurrence.Document, new Dictionary<Text, string>());

					translationDict[occurrence.Document].Add(occurrence.Text, gridItem.DestinationText);
				}
			}

			// Afterwards every flag is cleared, including those of rows hidden by the filter,
			// whose edits were not applied.
			ProgressUtil.Do(true, false, info => ApplyChanges(info, translationDict));

			// ready, changes have been made, so reset all IsChanged flags
			foreach (GridItem item in gridItems)
				item.IsChanged = false;
		}

		/// <summary>
		/// A single updater call covers all affected documents and, inside each, sets the dstCode
		/// text of every collected Text to the row's destination.
		/// </summary>
		private void ApplyChanges(IProgressInfo info, Dictionary<IDocument, Dictionary<Text, string>> translationDict)
		{
			string description = isTranslation ? "Translating texts" : "Replacing texts";
			var updater = updaterFactory.Create(project);
			updater.UpdateDocuments(description, translationDict.Keys, "batch operation", document =>
			{
				foreach (KeyValuePair<Text, string> v in translationDict[document])
					v.Key.Set(dstCode, v.Value);
			}, true, info);
		}

		private void txtSearchText_TextChanged(object sender, EventArgs e)
		{
			RefreshItems();
		}

		private void BatchForm_Shown(object sender, EventArgs e)
		{
			txtSearchText.Focus();
		}

		#region Import and Export

		/// <summary>
		/// Writes an optional italic filter row, a bold header row with the two language
		/// descriptions, then one row per source text of the visible rows.
		/// </summary>
		private void Export()
		{
			// Dialog with chosen .xlsx file.
			var saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			saveFileDialog.Title = "Export Texts";
			saveFileDialog.Filter = "Excel OpenXML files (*.xlsx)|*.xlsx";

			if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				return;

			string fileName = saveFileDialog.FileName;

			// It is necessary to delete the file when it exists, so the ExcelPackage can be written.
			try
			{
				// Deleting makes the package create a new workbook rather than open the existing
				// file; a locked file raises IOException and aborts the export.
				System.IO.File.Delete(fileName);
			}
			catch (System.IO.IOException exc)
			{
				Dialogs.Info("The file '" + fileName + "' could not be overwritten, probably because it is open in another application (e.g. Excel).", exc.ToString());
				return;
			}

			using (var ep = new ExcelPackage(new FileInfo(fileName)))
			{
				ExcelWorksheet ws = ep.Workbook.Worksheets.Add("Translations");

				int rowNumber = 1;

				string sourceCaption = Language.FromCode(srcCode).Description;
				string dstCaption = Language.FromCode(dstCode).Description;

				if (!AllTextContainersSelected())
				{
					ws.Cells[rowNumber, 1].Value = TEXT_CONTAINERS_PREFIX + GetTextContainersText();
					ws.Cells[rowNumber, 1].Style.Font.Italic = true;
					rowNumber++;
				}

				ws.Cells[rowNumber, 1].Value = sourceCaption;
				ws.Cells[rowNumber, 1].Style.Font.Bold = true;
				ws.Cells[rowNumber, 2].Value = dstCaption;
				ws.Cells[rowNumber, 2].Style.Font.Bold = true;
				rowNumber++;

				// Keeps the first row per source text; in translation mode a source with several
				// translations exports only the first in sorted order, i.e. the ordinally smallest
				// destination.
				var rowsToWrite = new HashSet<string>();
				foreach (GridItem item in GetFilteredItems())
				{
					if (!rowsToWrite.Add(item.SourceText))
						continue;

					ws.Cells[rowNumber, 1].Value = item.SourceText;
					ws.Cells[rowNumber, 1].Style.WrapText = true;
					ws.Cells[rowNumber, 2].Value = item.DestinationText;
					ws.Cells[rowNumber, 2].Style.WrapText = true;
					rowNumber++;
				}

				ws.Column(1).Width = 60;
				ws.Column(2).Width = 60;

				ep.Workbook.Properties.Title = "Translations";
				ep.Workbook.Properties.Author = "Zenranix Studio Pro " + ModelerVersion.GetDisplayVersion();
				ep.Workbook.Properties.Comments = "From " + sourceCaption + " to " + dstCaption;

				// the Save() is the actual "writing" of the file.
				ep.Save();
			}
		}

		/// <summary>
		/// Reads the layout Export writes: an optional filter row, a header row checked by
		/// CheckLanguages, then source/destination pairs. Imported values only edit rows; nothing
		/// reaches the documents until the batch button is clicked.
		/// </summary>
		private void Import()
		{
			// Dialog with chosen .xlsx file.
			var openFileDialog = new System.Windows.Forms.OpenFileDialog();
			openFileDialog.Title = "Import Texts";
			openFileDialog.Filter = "Excel OpenXML files (*.xlsx)|*.xlsx";

			if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				return;

			var fileInfo = new FileInfo(openFileDialog.FileName);
			ExcelPackage ep;

			try
			{
				ep = new ExcelPackage(fileInfo);
			}
			catch (System.IO.IOException exc)
			{
				Dialogs.Error("Could not open file \"" + openFileDialog.FileName + "\". Please close all applications (e.g. Excel) that are using this file and try again.", exc.ToString());
				return;
			}

			int correctlyTranslatedRows = 0;
			var problemRowList = new List<string>();

			using (ep)
			{
				// get the first worksheet
				ExcelWorksheet ws = ep.Workbook.Worksheets[1];

				// 1-based sheet row; it ends up at the first data row after the optional filter
				// row and the header row.
				int startRow = 1; // (row) iterator

				// Cells holding non-string values read as null here, so they never match the
				// filter prefix.
				string modules = ws.Cells[startRow, 1].Value as string;
				if (modules != null && modules.StartsWith(TEXT_CONTAINERS_PREFIX))
				{
					SetEnabledModules(modules);
					startRow = 2;
				}
				else
					SelectedTextContainers = allTextContainers;

				// first check if document language is as expected
				if (CheckLanguages(ws, startRow++) == false)
					return;

				// Each row is either reported as a problem or counted once, however many grid rows
				// it updates.
				while (startRow <= ws.Dimension.End.Row)
				{
					// Line breaks are converted to Windows form before the exact comparison with
					// SourceText.
					string sourceValue = StringUtil.UnixToWindowsNewLines(ws.Cells[startRow, 1].Value as string);
					string destValue = StringUtil.UnixToWindowsNewLines(ws.Cells[startRow, 2].Value as string);

					if (String.IsNullOrEmpty(sourceValue) == true) // find only string values
					{
						problemRowList.Add(string.Format("Row {0}: First column does not contain text.", startRow));
					}
					else if (String.IsNullOrEmpty(destValue) == true) // find only string values
					{
						problemRowList.Add(string.Format("Row {0}: Second column does not contain text.", startRow));
					}
					else
					{
						bool foundSourceText = false;

						// Every row with this source text is updated, including rows currently
						// hidden by the filter, e.g. both translation variants of one source
						// receive the same destination.
						foreach (GridItem item in gridItems)
						{
							if (item.SourceText.Equals(sourceValue))
							{
								item.DestinationText = destValue;
								foundSourceText = true;
							}
						}

						if (foundSourceText == false)
							problemRowList.Add(string.Format("Row {0}: Could not find source text '{1}' in grid.", startRow, sourceValue));
						else
							correctlyTranslatedRows++;
					}

					startRow++;
				}
			}

			// refresh
			grdTranslations.Rebuild();

			// show message box
			var importTextsMessage = new ImportTextsForm(correctlyTranslatedRows, problemRowList);
			// The report listing the success count and problem rows is shown non-modally.
			importTextsMessage.Show();
		}

		/// <summary>
		/// Example: "Filter: A, B" with only container A in the project selects [A] and warns that
		/// B was not found, so the user can fix the filter before running.
		/// </summary>
		private void SetEnabledModules(string modules)
		{
			HashSet<string> moduleNames = modules.Substring(TEXT_CONTAINERS_PREFIX.Length).Split(new[] { ", " }, StringSplitOptions.None).ToSet();
			SelectedTextContainers = allTextContainers.Where(m => moduleNames.Contains(m.Name)).ToList();

			List<string> notFound = moduleNames.Except(allTextContainers.Select(tc => tc.Name)).ToList();
			if (notFound.Any())
			{
				Dialogs.Warning(
					$"The filter specified in the file could not be completely applied. Please adjust the documents/modules filter before clicking '{btnBatch.Text}'.{Environment.NewLine}{Environment.NewLine}" +
					$"The following documents and/or modules could not be found:{Environment.NewLine}{notFound.Separated(Environment.NewLine)}");
			}
		}

		/// <summary>
		/// Both header cells must be text; a mismatch with the form's language descriptions is not
		/// fatal and returns the user's answer to continue.
		/// </summary>
		bool CheckLanguages(ExcelWorksheet worksheet, int startRow)
		{
			// check if the language in the file is the right one
			string firstCellValue = StringUtil.UnixToWindowsNewLines(worksheet.Cells[startRow, 1].Value as string);
			string secondCellValue = StringUtil.UnixToWindowsNewLines(worksheet.Cells[startRow, 2].Value as string);

			if (firstCellValue == null || secondCellValue == null)
			{
				Dialogs.Error("The first two columns of the first row of the spreadsheet should contain source and destination language.");
				return false;
			}

			string srcDescription = Language.FromCode(srcCode).Description;
			string dstDescription = Language.FromCode(dstCode).Description;

			if (firstCellValue != srcDescription || secondCellValue != dstDescription)
			{
				string detailsMsg = Environment.NewLine + Environment.NewLine +
									"File source language: " + firstCellValue + Environment.NewLine +
									"File destination language: " + secondCellValue + Environment.NewLine + Environment.NewLine +
									"Grid source language: " + srcDescription + Environment.NewLine +
									"Grid destination language: " + dstDescription + Environment.NewLine + Environment.NewLine;

				// prompt user if language in file is incorrect
				return Dialogs.AskWarning("The languages specified in the file do not match the languages of the grid." + detailsMsg + "Do you want to continue importing?");
			}

			return true;
		}

		#endregion

		/// <summary>
		/// The selection form starts from the current selection; only a confirmed dialog replaces
		/// it, which also refreshes the grid.
		/// </summary>
		private void btnEditModules_Click(object sender, EventArgs e)
		{
			var selectForm = new ModuleSelectionForm(allTextContainers, SelectedTextContainers.ToSet());
			if (selectForm.ShowDialog("Select Documents/Modules", "", 300))
				SelectedTextContainers = selectForm.SelectedModules;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out the controls and wires the button, search box, closing and shown events to the
		/// handlers above.
		/// </summary>
		private void InitializeComponent()
		{
			btnBatch = new Button();
			btnClose = new Button();
			txtNumberOfLines = new Label();
			label1 = new Label();
			txtSearchText = new TextBox();
			lblSearch = new Label();
			grdTranslations = new Grid();
			grdOccurrences = new Grid();
			label2 = new Label();
			btnEditModules = new Button();
			txtTextContainers = new TextBox();
			groupBox1 = new GroupBox();
			groupBox1.SuspendLayout();
			SuspendLayout();
			// 
			// btnBatch
			// 
			btnBatch.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnBatch.Location = new Point(622, 581);
			btnBatch.Name = "btnBatch";
			btnBatch.Size = new Size(75, 23);
			btnBatch.TabIndex = 5;
			btnBatch.Text = "Batch";
			btnBatch.UseVisualStyleBackColor = true;
			btnBatch.Click += btnApply_Click;
			// 
			// btnClose
			// 
			btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnClose.DialogResult = DialogResult.Cancel;
			btnClose.Location = new Point(703, 581);
			btnClose.Name = "btnClose";
			btnClose.Size = new Size(75, 23);
			btnClose.TabIndex = 6;
			btnClose.Text = "Close";
			btnClose.UseVisualStyleBackColor = true;
			btnClose.Click += btnCancel_Click;
			// 
			// txtNumberOfLines
			// 
			txtNumberOfLines.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			txtNumberOfLines.AutoSize = true;
			txtNumberOfLines.Location = new Point(103, 586);
			txtNumberOfLines.Name = "txtNumberOfLines";
			txtNumberOfLines.Size = new Size(35, 13);
			txtNumberOfLines.TabIndex = 4;
			txtNumberOfLines.Text = "label2";
			// 
			// label1
			// 
			label1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			label1.AutoSize = true;
			label1.Location = new Point(12, 586);
			label1.Name = "label1";
			label1.Size = new Size(86, 13);
			label1.TabIndex = 3;
			label1.Text = "Number of lines: ";
			// 
			// txtSearchText
			// 
			txtSearchText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			txtSearchText.Location = new Point(133, 45);
			txtSearchText.Name = "txtSearchText";
			txtSearchText.Size = new Size(633, 20);
			txtSearchText.TabIndex = 4;
			txtSearchText.TextChanged += txtSearchText_TextChanged;
			// 
			// lblSearch
			// 
			lblSearch.AutoSize = true;
			lblSearch.Location = new Point(6, 48);
			lblSearch.Name = "lblSearch";
			lblSearch.Size = new Size(104, 13);
			lblSearch.TabIndex = 3;
			lblSearch.Text = "Source text contains";
			// 
			// grdTranslations
			// 
			grdTranslations.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			grdTranslations.Location = new Point(6, 85);
			grdTranslations.Margin = new Padding(4);
			grdTranslations.Name = "grdTranslations";
			grdTranslations.Size = new Size(772, 341);
			grdTranslations.TabIndex = 1;
			// 
			// grdOccurrences
			// 
			grdOccurrences.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			grdOccurrences.Location = new Point(6, 434);
			grdOccurrences.Margin = new Padding(4);
			grdOccurrences.Name = "grdOccurrences";
			grdOccurrences.Size = new Size(772, 140);
			grdOccurrences.TabIndex = 2;
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new Point(6, 22);
			label2.Name = "label2";
			label2.Size = new Size(105, 13);
			label2.TabIndex = 0;
			label2.Text = "Documents/modules";
			// 
			// btnEditModules
			// 
			btnEditModules.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnEditModules.Location = new Point(711, 19);
			btnEditModules.Margin = new Padding(2);
			btnEditModules.Name = "btnEditModules";
			btnEditModules.Size = new Size(56, 20);
			btnEditModules.TabIndex = 2;
			btnEditModules.Text = "Select...";
			btnEditModules.UseVisualStyleBackColor = true;
			btnEditModules.Click += btnEditModules_Click;
			// 
			// txtTextContainers
			// 
			txtTextContainers.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			txtTextContainers.Location = new Point(133, 19);
			txtTextContainers.Name = "txtTextContainers";
			txtTextContainers.ReadOnly = true;
			txtTextContainers.Size = new Size(573, 20);
			txtTextContainers.TabIndex = 1;
			// 
			// groupBox1
			// 
			groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			groupBox1.Controls.Add(txtSearchText);
			groupBox1.Controls.Add(btnEditModules);
			groupBox1.Controls.Add(lblSearch);
			groupBox1.Controls.Add(txtTextContainers);
			groupBox1.Controls.Add(label2);
			groupBox1.Location = new Point(6, 6);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new Size(772, 72);
			groupBox1.TabIndex = 0;
			groupBox1.TabStop = false;
			groupBox1.Text = "Filter for translating and exporting to Excel";
			// 
			// BatchForm
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(784, 610);
			Controls.Add(groupBox1);
			Controls.Add(grdOccurrences);
			Controls.Add(grdTranslations);
			Controls.Add(txtNumberOfLines);
			Controls.Add(label1);
			Controls.Add(btnClose);
			Controls.Add(btnBatch);
			Margin = new Padding(4);
			MaximizeBox = true;
			Name = "BatchForm";
			Text = "Batch";
			FormClosing += BatchForm_FormClosing;
			Shown += BatchForm_Shown;
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
