/*
 * Builds a batch editor that either translates project texts from a source language to a
 * destination language or replaces texts within one language. The constructor gathers every text
 * container and groups all non-blank source texts into editable grid rows keyed by source and
 * destination text. Editing a row marks it changed, and the batch action writes changed rows back
 * to their occurrences in the selected containers in one undoable, saved update. Rows can also be
 * filled by a spreadsheet import, exported to a spreadsheet, or filled by the translations
 * generator. The container filter and the search box narrow the rows the batch, export and
 * generation act on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Controls.Grids.Columns;
using Zenranix.Modeler.Controls.Search;
using Zenranix.Modeler.Core.View.Texts.AnalyticsEvents;
using Zenranix.Modeler.Core.View.Texts.Maia;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Utility.Versioning;
using NPOI;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System.IO;
using System.Runtime.InteropServices;
using Wintellect.PowerCollections;

namespace Zenranix.Modeler.Core.View.Texts;

public class BatchForm : DefaultFormSpec
{
	/// <summary>
	/// One grid row: a distinct source text, its editable destination text, and every occurrence of
	/// that pair grouped by the container it was found in.
	/// </summary>
	private class GridItem
	{
		private string destinationText;

		public GridItem(string srcText, string dstText, MultiDictionary<DisplayTextContainer, TextOccurrence> containerToOccurrences)
		{
			destinationText = dstText;
			SourceText = srcText;
			ContainerToOccurrences = containerToOccurrences;
		}

		public string SourceText { get; }

		public string DestinationText
		{
			get
			{
				return destinationText;
			}
			set
			{
				// Assigning the same value leaves IsChanged untouched, so only real edits are
				// written back by RunBatch.
				if (destinationText != value)
				{
					IsChanged = true;
					destinationText = value;
				}
			}
		}

		/// <summary>
		/// Set by any real change to DestinationText and cleared for all rows after a batch run;
		/// CanClose also reads it.
		/// </summary>
		public bool IsChanged { get; set; }

		public MultiDictionary<DisplayTextContainer, TextOccurrence> ContainerToOccurrences { get; }

		/// <summary>
		/// Concatenates the occurrences of each given container, so a row found only in unselected
		/// containers yields nothing.
		/// </summary>
		public IEnumerable<TextOccurrence> GetFilteredOccurrences(IEnumerable<DisplayTextContainer> textContainers)
		{
			return textContainers.SelectMany((DisplayTextContainer tc) => ContainerToOccurrences[tc]);
		}
	}

	/// <summary>
	/// Groups occurrences by the exact source and destination pair; CompareTo orders keys ordinally
	/// by source and then destination, which sets the row order of the sorted dictionary in
	/// InitTranslations.
	/// </summary>
	private class TranslationKey : IComparable
	{
		public string SourceText { get; }

		public string DestinationText { get; }

		public TranslationKey(string sourceText, string destinationText)
		{
			SourceText = sourceText;
			DestinationText = destinationText;
		}

		public override int GetHashCode()
		{
			return SourceText.GetHashCode() ^ DestinationText.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			if (!(obj is TranslationKey translationKey))
			{
				return false;
			}
			return translationKey.SourceText == SourceText && translationKey.DestinationText == DestinationText;
		}

		public int CompareTo(object obj)
		{
			if (!(obj is TranslationKey translationKey))
			{
				return -1;
			}
			int num = string.CompareOrdinal(SourceText, translationKey.SourceText);
			if (num != 0)
			{
				return num;
			}
			return string.CompareOrdinal(DestinationText, translationKey.DestinationText);
		}
	}

	/// <summary>
	/// Written at the start of the first spreadsheet row on export when a filter is active, and
	/// recognised on import to restore that filter.
	/// </summary>
	private const string TEXT_CONTAINERS_PREFIX = "Filter: ";

	/// <summary>
	/// Serves both as the grid caption and as the sheet name; Import rejects a workbook without a
	/// sheet of this name.
	/// </summary>
	private const string WORKSHEET_NAME = "Translations";

	private static readonly Eto.Drawing.Image EXCEL_ICON = EtoIcons.PageExcel;

	private static readonly Eto.Drawing.Image OPEN_ICON = EtoIcons.OpenDocument;

	private static readonly Eto.Drawing.Image MAIA_ICON = EtoIcons.MaiaTranslate;

	/// <summary>
	/// All rows built from the project, regardless of the container filter; rebuilt after each
	/// batch run.
	/// </summary>
	private List<GridItem> translations;

	/// <summary>
	/// Rows filled by the last successful generation; used only to decide whether a later edit
	/// sends an analytics event.
	/// </summary>
	private List<GridItem> translationsGeneratedByAI;

	/// <summary>
	/// Row whose occurrences are shown below the grid; null unless exactly one row is selected.
	/// </summary>
	private GridItem? selectedTranslation;

	private Grid<GridItem> translationsGrid;

	private Grid<TextOccurrence> occurrencesGrid;

	/// <summary>
	/// Set by a successful generation and cleared by the next ApplyChanges, so the applied event is
	/// sent at most once per generation.
	/// </summary>
	private bool isAITranslationTriggered;

	private readonly IUpdaterFactory updaterFactory;

	private readonly IProject project;

	private readonly bool isTranslation;

	private readonly string srcCode;

	private readonly string dstCode;

	private readonly IDialogManager dialogManager;

	private readonly IDialogs dialogs;

	private readonly IDocumentViewManager documentViewManager;

	private readonly IModelerSettingsManager modelerSettingsManager;

	private readonly IMaiaTranslationsGenerator maiaTranslationsGenerator;

	private readonly IAnalyticsEventManager analyticsEventManager;

	private readonly string batchAction;

	private readonly IList<DisplayTextContainer> allTextContainers;

	/// <summary>
	/// Starts as the same list as allTextContainers; replaced by the selection dialog or by a
	/// spreadsheet import.
	/// </summary>
	private IList<DisplayTextContainer> selectedTextContainers;

	private readonly IMaiaTranslationsValidator validator;

	public override Zenranix.Modeler.Internationalization.LocalizableString Title { get; }

	public override string HelpPageName => "batch-replace";

	public override int Width => 800;

	/// <summary>
	/// Generation is offered only in translate mode and only when the setting is on; the grid event
	/// subscription and its removal both follow this value.
	/// </summary>
	private bool IsAIGeneratedTranslationEnabled
	{
		get
		{
			if (isTranslation)
			{
				return modelerSettingsManager.Settings.EnableAIGeneratedTranslation;
			}
			return false;
		}
	}

	public BatchForm(IIconManager iconManager, IUpdaterFactory updaterFactory, IProject project, bool isTranslation, Zenranix.Modeler.Settings.Language srcLanguage, Zenranix.Modeler.Settings.Language dstLanguage, IDialogManager dialogManager, IDialogs dialogs, IDocumentViewManager documentViewManager, IModelerSettingsManager modelerSettingsManager, IAnalyticsEventManager analyticsEventManager, IMaiaTranslationsGenerator aITranslationsGeneratorUI, IMaiaTranslationsValidator validator)
	{
		// In translate mode the title names both languages; in replace mode only the destination
		// language is edited, so the source and destination codes address the same texts.
		if (isTranslation)
		{
			Title = Localizations.I18n("Batch translate from '{0}' to '{1}'", srcLanguage.Description, dstLanguage.Description);
			batchAction = "Translate";
		}
		else
		{
			Title = Localizations.I18n("Batch replace in '{0}'", dstLanguage.Description);
			batchAction = "Replace";
		}
		this.updaterFactory = updaterFactory;
		this.project = project;
		this.isTranslation = isTranslation;
		this.dialogManager = dialogManager;
		this.dialogs = dialogs;
		this.documentViewManager = documentViewManager;
		this.modelerSettingsManager = modelerSettingsManager;
		maiaTranslationsGenerator = aITranslationsGeneratorUI;
		this.analyticsEventManager = analyticsEventManager;
		this.validator = validator;
		srcCode = srcLanguage.Code;
		dstCode = dstLanguage.Code;
		// Collects the project's text containers, with the module filter flags applied, and pairs
		// each with its icon.
		allTextContainers = (from c in ProjectTexts.GetTextContainers(project, AppStoreModuleFilter.TrimModules | AppStoreModuleFilter.TrimPublishedAppStore | AppStoreModuleFilter.TrimRemaining)
			select DisplayTextContainer.FromTextContainer(c, iconManager.GetIcon(c.Unit, followTypeRules: false))).ToList();
		selectedTextContainers = allTextContainers;
		InitTranslations();
	}

	public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
	{
		CollectFilterControls(grp, uiForm);
		CollectTranslationsControls(grp);
		CollectOccurrencesControls(grp);
		CollectTranslationsSummaryControls(grp);
	}

	public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
	{
		yield return new ActionButton(batchAction, ExecuteBatch);
		yield return new CloseButton();
	}

	public override bool CanClose()
	{
		// Asks before closing only if some row was edited but not yet applied; answering anything
		// but Yes keeps the form open.
		if (translations.Any((GridItem item) => item.IsChanged))
		{
			Zenranix.Modeler.Internationalization.LocalizableString[] optionalButtons = new Zenranix.Modeler.Internationalization.LocalizableString[2]
			{
				"Yes",
				"No"
			};
			return dialogs.AskWarning("Changes will be lost. Are you sure that you want to close?", optionalButtons, "No") == "Yes";
		}
		return true;
	}

	public override void OnClosed()
	{
		if (IsAIGeneratedTranslationEnabled)
		{
			translationsGrid.RowValueChanged -= OnTranslationsGridRowValueChanged;
			translationsGeneratedByAI?.Clear();
		}
		base.OnClosed();
	}

	private void ExecuteBatch()
	{
		// Only rows that pass the filter and the search box are processed, so a search narrows the
		// batch.
		List<GridItem> list = translationsGrid.VisibleItems.ToList();
		if (list.Count > 0)
		{
			RunBatch(list);
			// Rebuilding the rows is needed because applied destination texts change the source
			// and destination keys the rows are grouped by.
			InitTranslations();
			translationsGrid.Refresh();
		}
		else
		{
			dialogs.Info(Localizations.I18n("Please select some documents/modules to {0}.", batchAction.ToLower()));
		}
	}

	private string GetTextContainersText()
	{
		// Produces the filter text shown in the form and written into exported files, for example
		// "(all)" or "A, B" for two selected containers.
		if (!selectedTextContainers.Any())
		{
			return "(none)";
		}
		if (AllTextContainersSelected())
		{
			return "(all)";
		}
		return selectedTextContainers.Select((DisplayTextContainer m) => m.Name).CommaSeparated();
	}

	private bool AllTextContainersSelected()
	{
		return selectedTextContainers.UnorderedEquals(allTextContainers);
	}

	private void InitTranslations()
	{
		// Walks every container, not only the selected ones; the filter is applied later when rows
		// are shown or processed.
		translations = new List<GridItem>();
		SortedDictionary<TranslationKey, MultiDictionary<DisplayTextContainer, TextOccurrence>> sortedDictionary = new SortedDictionary<TranslationKey, MultiDictionary<DisplayTextContainer, TextOccurrence>>();
		foreach (DisplayTextContainer allTextContainer in allTextContainers)
		{
			TextOccurrences textOccurrences = new TextOccurrences(null);
			TextProviderUtil.CollectTexts(allTextContainer.Unit, textOccurrences);
			foreach (TextOccurrence occurrence in textOccurrences.Occurrences)
			{
				Text text = occurrence.Text;
				Translation translation = text.FindTranslation(srcCode);
				// Texts without a source translation, or with only whitespace, are skipped and
				// never get a row.
				string text2 = translation?.Text ?? "";
				if (text2.Trim() == "")
				{
					continue;
				}
				// In replace mode the destination column starts empty; in translate mode it holds
				// the existing destination translation, if any.
				string dstText = string.Empty;
				if (isTranslation)
				{
					Translation translation2 = text.FindTranslation(dstCode);
					if (translation2 != null)
					{
						dstText = translation2.Text;
					}
				}
				TranslationKey key = new TranslationKey(text2, dstText);
				if (!sortedDictionary.ContainsKey(key))
				{
					// Duplicate values are not allowed, so the same occurrence added twice for one
					// container is kept once.
					sortedDictionary.Add(key, new MultiDictionary<DisplayTextContainer, TextOccurrence>(allowDuplicateValues: false));
				}
				sortedDictionary[key].Add(allTextContainer, occurrence);
			}
		}
		// Example: "OK" translated identically in two modules gives one row whose map has both
		// modules; "OK" with two different translations gives two adjacent rows.
		foreach (KeyValuePair<TranslationKey, MultiDictionary<DisplayTextContainer, TextOccurrence>> item in sortedDictionary)
		{
			translations.Add(new GridItem(item.Key.SourceText.UnixToWindowsNewLines(), item.Key.DestinationText.UnixToWindowsNewLines(), item.Value));
		}
	}

	private void CollectFilterControls(IGroup grp, IUIFrameworkForm uiForm)
	{
		grp.AddGroupBox("Filter for translating and exporting to Excel").AddTextBoxAndButtonSelector("Documents/modules", delegate
		{
			ModuleSelectionForm moduleSelectionForm = new ModuleSelectionForm(allTextContainers, selectedTextContainers.ToSet());
			// On confirmation the whole form is rebuilt, so the grid, counts and filter text pick
			// up the new selection.
			if (dialogManager.ShowEtoDialog(moduleSelectionForm))
			{
				selectedTextContainers = moduleSelectionForm.SelectedModules;
				uiForm.RebuildContents();
			}
		}).Get(GetTextContainersText);
	}

	private void CollectTranslationsControls(IGroup grp)
	{
		grp.AddGrid(WORKSHEET_NAME, GetFilteredTranslations, InitTranslationsGrid, 400).Resizable();
	}

	private void CollectOccurrencesControls(IGroup grp)
	{
		grp.AddGrid("Occurrences", GetOccurrencesGridItems, InitOccurrencesGrid, 150);
	}

	private void CollectTranslationsSummaryControls(IGroup grp)
	{
		// On the first build the grid does not exist yet, so the filtered row count stands in for
		// the grid's row count.
		grp.AddLabel(Localizations.I18n("Number of lines: {0}", translationsGrid?.RowCount ?? GetFilteredTranslations().Count));
	}

	private void InitTranslationsGrid(IEtoGridConfig<GridItem> config)
	{
		translationsGrid = config.GetUnderlyingGrid();
		if (IsAIGeneratedTranslationEnabled)
		{
			translationsGrid.RowValueChanged += OnTranslationsGridRowValueChanged;
		}
		// On macOS the read-only source and count columns are marked with a dimmed text colour;
		// elsewhere with the alternate cell background.
		if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
		{
			config.AddTextColumn(GetSourceColumnCaption(), 50, (GridItem i) => i.SourceText.ToOneLineText().Trim()).Searchable().ToolTip((GridItem i) => Localizations.NotI18n(i.SourceText))
				.ForeColor((GridItem i) => ColorScheme.Controls.Common.TextDisabled);
			// The count includes only occurrences in selected containers, so it can be lower than
			// the row's total occurrences.
			config.AddNumberColumn("#", 10, (GridItem i) => i.GetFilteredOccurrences(selectedTextContainers).Count()).ForeColor((GridItem i) => ColorScheme.Controls.Common.TextDisabled);
		}
		else
		{
			config.AddTextColumn(GetSourceColumnCaption(), 50, (GridItem i) => i.SourceText.ToOneLineText().Trim()).Searchable().ToolTip((GridItem i) => Localizations.NotI18n(i.SourceText))
				.BackColor((GridItem i) => ColorScheme.Controls.Grid.CellBackgroundAlternate);
			config.AddNumberColumn("#", 10, (GridItem i) => i.GetFilteredOccurrences(selectedTextContainers).Count()).BackColor((GridItem i) => ColorScheme.Controls.Grid.CellBackgroundAlternate);
		}
		// Only the destination column is editable; the setter goes through DestinationText, so
		// editing marks the row changed.
		config.AddTextColumn(GetDestinationColumnCaption(), 50, (GridItem i) => i.DestinationText.ToOneLineText().Trim()).ToolTip((GridItem i) => Localizations.NotI18n(i.DestinationText)).Set(delegate(GridItem i, string v)
		{
			i.DestinationText = v;
		});
		config.AddToolEditButton(EditTranslation).Caption("Edit in pop-up");
		config.AddToolCustomManyButton("Export to Excel...", delegate
		{
			Export();
		}).Image(EXCEL_ICON);
		config.AddToolCustomManyButton("Import from Excel...", delegate
		{
			Import();
		}).Image(EXCEL_ICON);
		if (IsAIGeneratedTranslationEnabled)
		{
			config.AddToolCustomManyButton("Generate Translations...", delegate
			{
				AITranslation();
			}).Image(MAIA_ICON);
		}
		config.AddToolSearchBox();
		config.SelectionChanged += TranslationsOnSelectionChanged;
	}

	private void EditTranslation(GridItem item)
	{
		TranslationForm translationForm = new TranslationForm(srcCode, item.SourceText, dstCode, item.DestinationText);
		if (dialogManager.ShowEtoDialog(translationForm))
		{
			// The comparison has to run before the assignment below, because afterwards both
			// values are equal; the analytics handler is called directly for pop-up edits.
			if (IsAIGeneratedTranslationEnabled && item.DestinationText != translationForm.DestinationText)
			{
				OnTranslationsGridRowValueChanged(translationsGrid, item);
			}
			item.DestinationText = translationForm.DestinationText;
		}
	}

	private void TranslationsOnSelectionChanged(List<GridItem> rows)
	{
		// With no rows or several rows selected the occurrences grid shows nothing.
		selectedTranslation = ((rows.Count == 1) ? rows[0] : null);
		occurrencesGrid?.Refresh();
	}

	private void InitOccurrencesGrid(IEtoGridConfig<TextOccurrence> config)
	{
		occurrencesGrid = config.GetUnderlyingGrid();
		config.MultiSelect = false;
		config.AddTextColumn("Document", 10, (TextOccurrence o) => Description.TypeAndName(o.Document, withArticle: false, quote: true)).ToolTip((TextOccurrence o) => LocalizableDescription.TypeAndName(o.Document, withArticle: false, quote: true));
		config.AddTextColumn("Object", 10, (TextOccurrence o) => Description.TypeAndName(o.SelectableElement, withArticle: false, quote: true)).ToolTip((TextOccurrence o) => LocalizableDescription.TypeAndName(o.SelectableElement, withArticle: false, quote: true));
		config.AddToolEditButton(GoToOccurrence).Caption("Show occurrence").Image(OPEN_ICON);
	}

	private void GoToOccurrence(TextOccurrence occurrence)
	{
		// Documents open in a modal editor cannot be navigated to, so the user gets a message
		// instead.
		if (!documentViewManager.HasModalEditor(occurrence.Document))
		{
			documentViewManager.EditDocument(occurrence.Document, new FocusInfo(occurrence.SelectableElement, focus: true));
		}
		else
		{
			dialogs.Info("Cannot show occurrences in pop-up editors.");
		}
	}

	private IEnumerable<TextOccurrence> GetOccurrencesGridItems()
	{
		if (selectedTranslation != null)
		{
			return selectedTranslation.GetFilteredOccurrences(selectedTextContainers);
		}
		return Array.Empty<TextOccurrence>();
	}

	private LocalizableString GetSourceColumnCaption()
	{
		if (!isTranslation)
		{
			return Localizations.I18n("Text");
		}
		return Localizations.I18n("Source ({0})", Zenranix.Modeler.Settings.Language.FromCode(srcCode).Description);
	}

	private LocalizableString GetDestinationColumnCaption()
	{
		if (!isTranslation)
		{
			return Localizations.I18n("Replace with");
		}
		return Localizations.I18n("Translation ({0})", Zenranix.Modeler.Settings.Language.FromCode(dstCode).Description);
	}

	private List<GridItem> GetFilteredTranslations()
	{
		IEnumerable<GridItem> enumerable = translations;
		// When every container is selected no filtering is needed; otherwise a row is kept if any
		// of its containers is selected.
		if (!AllTextContainersSelected())
		{
			enumerable = from i in enumerable
				where i.ContainerToOccurrences.Keys.ToSet().Overlaps(selectedTextContainers)
				select i;
		}
		return enumerable.ToList();
	}

	private void RunBatch(List<GridItem> filteredItems)
	{
		Dictionary<IDocument, Dictionary<Text, string>> translationDict = new Dictionary<IDocument, Dictionary<Text, string>>();
		foreach (GridItem filteredItem in filteredItems)
		{
			// Unedited rows are skipped, so the batch writes only texts the user actually changed.
			if (!filteredItem.IsChanged)
			{
				continue;
			}
			foreach (TextOccurrence item in filteredItem.GetFilteredOccurrences(selectedTextContainers))
			{
				if (!translationDict.ContainsKey(item.Document))
				{
					translationDict.Add(item.Document, new Dictionary<Text, string>());
				}
				// Groups new values by document so that each document is updated once, with all of
				// its texts set in one pass.
				translationDict[item.Document].Add(item.Text, filteredItem.DestinationText);
			}
		}
		ProgressUtil.Do(showTime: true, expInfo: false, delegate(IProgressInfo info)
		{
			ApplyChanges(info, translationDict);
		});
		// Resets the change marker on every row, including rows outside the filter whose edits
		// were not applied.
		foreach (GridItem translation in translations)
		{
			translation.IsChanged = false;
		}
	}

	private void ApplyChanges(IProgressInfo info, Dictionary<IDocument, Dictionary<Text, string>> translationDict)
	{
		string undoGroup = (isTranslation ? "Translating texts" : "Replacing texts");
		// One update covers all affected documents under a single undo group, and documents are
		// saved afterwards; each Text gets the destination language value.
		updaterFactory.Create(project).UpdateDocuments(undoGroup, translationDict.Keys, "batch operation", delegate(IDocument document)
		{
			foreach (KeyValuePair<Text, string> item in translationDict[document])
			{
				item.Key.Set(dstCode, item.Value);
			}
		}, saveAfter: true, info);
		if (isAITranslationTriggered)
		{
			isAITranslationTriggered = false;
			analyticsEventManager.SendEvent(() => new TranslationsAppliedAnalyticsEvent());
		}
	}

	private void AITranslation()
	{
		Dictionary<string, GridItem> dictionary = new Dictionary<string, GridItem>();
		List<(string, string)> list = new List<(string, string)>();
		// Only visible rows with an empty destination are sent for generation; rows that already
		// have a destination are left alone.
		foreach (GridItem item in from item in translationsGrid.VisibleItems
			where item.DestinationText == string.Empty
			select item)
		{
			// Each row is identified by the ID of its first occurrence's Text within the selected
			// containers; the dictionary maps that ID back to the row.
			string key = item.GetFilteredOccurrences(selectedTextContainers).First().Text.ID.ToString();
			dictionary[key] = item;
			list.Add((key, item.SourceText));
		}
		// Nothing is sent if the validator refuses; the request list built above is then
		// discarded.
		if (!validator.CanGenerateTranslations())
		{
			return;
		}
		Result<Dictionary<string, Zenranix.Modeler.ProServiceConnector.Translator.Translation>> result = maiaTranslationsGenerator.Generate(dstCode, srcCode, list);
		if (!result.Failed)
		{
			Dictionary<string, Zenranix.Modeler.ProServiceConnector.Translator.Translation> value = result.Value;
			translationsGeneratedByAI = new List<GridItem>();
			foreach (KeyValuePair<string, Zenranix.Modeler.ProServiceConnector.Translator.Translation> item2 in value)
			{
				GridItem gridItem = dictionary[item2.Key];
				// Setting the destination marks the row changed, so generated translations are
				// applied by the next batch run.
				gridItem.DestinationText = item2.Value.Text;
				translationsGeneratedByAI.Add(gridItem);
			}
			dialogs.Info(MaiaTranslationsGenerator.SUCCESS_MESSAGE);
			isAITranslationTriggered = true;
		}
		else
		{
			dialogs.Error(result.ErrorMessage, result.Exception);
		}
	}

	private void Export()
	{
		string path = dialogs.SaveFile("Export Texts", "Excel OpenXML files (*.xlsx)|*.xlsx", string.Empty);
		if (string.IsNullOrEmpty(path))
		{
			return;
		}
		try
		{
			// Deleting the file first turns a lock held by another program into an IOException,
			// which ends the export with a message before anything is written.
			File.Delete(path);
		}
		catch (IOException ex)
		{
			dialogs.Info(Localizations.I18n("The file '{0}' could not be overwritten, probably because it is open in another application (e.g. Excel).", path), ex);
			return;
		}
		using XSSFWorkbook xSSFWorkbook = new XSSFWorkbook();
		IFont italicFont = xSSFWorkbook.CreateFont();
		italicFont.IsItalic = true;
		IFont boldFont = xSSFWorkbook.CreateFont();
		boldFont.IsBold = true;
		ICellStyle cellStyle = xSSFWorkbook.CreateCellStyle();
		cellStyle.WrapText = true;
		ISheet sheet = xSSFWorkbook.CreateSheet(WORKSHEET_NAME);
		int num = 0;
		string description = Zenranix.Modeler.Settings.Language.FromCode(srcCode).Description;
		string description2 = Zenranix.Modeler.Settings.Language.FromCode(dstCode).Description;
		IRow row = sheet.CreateRow(num);
		ICell cell = row.CreateCell(0);
		XSSFRichTextString value = new XSSFRichTextString();
		// With a filter active, row 0 holds the italic filter text and the language headers move
		// to row 1; without a filter, row 0's cell is recreated for the headers.
		if (!AllTextContainersSelected())
		{
			value.Append(TEXT_CONTAINERS_PREFIX + GetTextContainersText());
			value.ApplyFont(italicFont);
			cell.SetCellValue(value);
			row = sheet.CreateRow(++num);
		}
		value = new XSSFRichTextString();
		value.Append(description);
		value.ApplyFont(boldFont);
		cell = row.CreateCell(0);
		cell.SetCellValue(value);
		value = new XSSFRichTextString();
		value.Append(description2);
		value.ApplyFont(boldFont);
		cell = row.CreateCell(1);
		cell.SetCellValue(value);
		// Rows with the same source text are exported once, with the destination of the first
		// visible one, so the import can match by source text alone.
		HashSet<string> hashSet = new HashSet<string>();
		foreach (GridItem visibleItem in translationsGrid.VisibleItems)
		{
			if (hashSet.Add(visibleItem.SourceText))
			{
				row = sheet.CreateRow(++num);
				cell = row.CreateCell(0);
				cell.SetCellValue(visibleItem.SourceText);
				cell.CellStyle = cellStyle;
				cell = row.CreateCell(1);
				cell.SetCellValue(visibleItem.DestinationText);
				cell.CellStyle = cellStyle;
			}
		}
		// NPOI measures column widths in 1/256 of a character, so 15360 gives both columns about
		// 60 characters.
		sheet.SetColumnWidth(0, 15360.0);
		sheet.SetColumnWidth(1, 15360.0);
		POIXMLProperties pOIXMLProperties = xSSFWorkbook.GetProperties();
		pOIXMLProperties.CoreProperties.Title = "Translation";
		pOIXMLProperties.CoreProperties.Creator = "Zenranix Studio Pro " + ModelerVersion.GetVersion();
		pOIXMLProperties.CoreProperties.Description = "From " + description + " to " + description2;
		using FileStream stream = new FileStream(path, FileMode.Create);
		xSSFWorkbook.Write(stream, leaveOpen: false);
	}

	private void Import()
	{
		string text = dialogs.OpenFile("Import Texts", "Excel OpenXML files (*.xlsx)|*.xlsx");
		if (string.IsNullOrEmpty(text))
		{
			return;
		}
		XSSFWorkbook xSSFWorkbook;
		try
		{
			// Opening failures from file access or from an unreadable workbook are reported and
			// stop the import.
			xSSFWorkbook = new XSSFWorkbook(new FileInfo(text));
		}
		catch (Exception exp) when (exp is IOException || exp is InvalidOperationException)
		{
			dialogs.Error(Localizations.I18n("Could not open file \"{0}\". Please close all applications (e.g. Excel) that are using this file and try again.", text), exp);
			return;
		}
		int num = 0;
		List<LocalizableString> list = new List<LocalizableString>();
		using (xSSFWorkbook)
		{
			ISheet sheet = xSSFWorkbook.GetSheet(WORKSHEET_NAME);
			if (sheet == null)
			{
				dialogs.Error(Localizations.I18n("Could not find {0} sheet in {1}", WORKSHEET_NAME, text));
				return;
			}
			int num2 = 0;
			IRow row = sheet.GetRow(num2);
			// A first cell starting with the filter prefix restores the filter and shifts the
			// header row down; otherwise the filter is reset to all containers.
			string text2 = row.Cells[0].StringCellValue;
			if (text2 != null && text2.StartsWith(TEXT_CONTAINERS_PREFIX))
			{
				SetEnabledModules(text2);
				num2++;
			}
			else
			{
				selectedTextContainers = allTextContainers;
			}
			// Checks the header row, then moves past it; a mismatch the user declines stops the
			// import with nothing applied.
			if (!CheckLanguages(sheet, num2++))
			{
				return;
			}
			for (int num3 = sheet.LastRowNum; num2 <= num3; num2++)
			{
				// Converts the zero-based index to the row number the user sees; with a filter
				// row, the first data row is index 2, reported as "Row 3".
				int row2 = num2 + 1;
				row = sheet.GetRow(num2);
				if (row == null || row.Cells.Count < 2)
				{
					list.Add(Localizations.I18n("Row {0}: Data format is invalid.", row2));
					continue;
				}
				string sourceText = row.Cells[0].StringCellValue.UnixToWindowsNewLines();
				string destinationText = row.Cells[1].StringCellValue.UnixToWindowsNewLines();
				if (string.IsNullOrEmpty(sourceText))
				{
					list.Add(Localizations.I18n("Row {0}: First column does not contain text.", row2));
					continue;
				}
				if (string.IsNullOrEmpty(destinationText))
				{
					list.Add(Localizations.I18n("Row {0}: Second column does not contain text.", row2));
					continue;
				}
				bool flag = false;
				// Matches against all rows, not only filtered ones, and sets every row with this
				// exact source text; such rows then count as changed.
				foreach (GridItem item in translations.Where((GridItem item) => item.SourceText.Equals(sourceText)))
				{
					item.DestinationText = destinationText;
					flag = true;
				}
				if (!flag)
				{
					list.Add(Localizations.I18n("Row {0}: Could not find source text '{1}' in grid.", row2, sourceText));
				}
				else
				{
					// Counts rows applied to at least one grid row; the count and the collected
					// row errors are shown in the result dialog.
					num++;
				}
			}
		}
		dialogManager.ShowEtoDialog(new ImportTextsForm(num, list));
	}

	private void OnTranslationsGridRowValueChanged(object sender, GridItem e)
	{
		// The edited event fires only once AI generation has run, and only if the edited row's
		// source text is among the AI-filled rows.
		if (translationsGeneratedByAI != null && e != null && translationsGeneratedByAI.Any((GridItem translation) => translation.SourceText.Equals(e.SourceText)))
		{
			analyticsEventManager.SendEvent(() => new TranslationEditedAnalyticsEvent());
		}
	}

	/// <summary>
	/// Parses the filter text written by Export, such as "Filter: A, B", back into a selection by
	/// container name.
	/// </summary>
	private void SetEnabledModules(string modules)
	{
		HashSet<string> moduleNames = modules.Substring(TEXT_CONTAINERS_PREFIX.Length).Split(new string[1] { ", " }, StringSplitOptions.None).ToSet();
		selectedTextContainers = (from m in allTextContainers
			where moduleNames.Contains(m.Name)
			select m).ToList();
		// Names in the file that match no container are listed in a warning; the matching ones
		// stay selected.
		List<string> list = moduleNames.Except(allTextContainers.Select((DisplayTextContainer tc) => tc.Name)).ToList();
		if (list.Any())
		{
			dialogs.Warning(Localizations.I18n("The filter specified in the file could not be completely applied. Please adjust the documents/modules filter before clicking '{0}'.\r\n\r\nThe following documents and/or modules could not be found:\r\n{1}", batchAction, list.Separated(Environment.NewLine)));
		}
	}

	/// <summary>
	/// Compares the header cells with the descriptions of the form's languages after newline
	/// conversion, so a file exported for another language pair is noticed before import.
	/// </summary>
	private bool CheckLanguages(ISheet worksheet, int startRow)
	{
		IRow row = worksheet.GetRow(startRow);
		string text = row.Cells[0].StringCellValue.UnixToWindowsNewLines();
		string text2 = row.Cells[1].StringCellValue.UnixToWindowsNewLines();
		if (text == null || text2 == null)
		{
			dialogs.Error("The first two columns of the first row of the spreadsheet should contain source and destination language.");
			return false;
		}
		string text3 = Zenranix.Modeler.Settings.Language.FromCode(srcCode).Description.UnixToWindowsNewLines();
		string text4 = Zenranix.Modeler.Settings.Language.FromCode(dstCode).Description.UnixToWindowsNewLines();
		if (text != text3 || text2 != text4)
		{
			LocalizableString localizableString = Localizations.I18n("\r\n\r\nFile source language: {0}\r\nFile destination language: {1}\r\n\r\nGrid source language: {2}\r\nGrid destination language: {3}\r\n\r\n", text, text2, text3, text4);
			LocalizableString question = Localizations.I18n("The languages specified in the file do not match the languages of the grid.{0}Do you want to continue importing?", localizableString);
			// Continues the import only if the user confirms despite the language mismatch.
			return dialogs.AskWarning(question);
		}
		return true;
	}
}
