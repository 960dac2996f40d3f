/*
 * Backs the web editor for a project's system texts: it reads the texts for display, saves single
 * edits, resets translations, and fills in machine translations from the Maia generator.
 * GetSystemTextsCurrentValues builds the key-to-value map that both GetSystemTextsData and
 * MaiaTranslate return. MaiaTranslate does not change the document; it returns suggested texts and
 * records them in maiaTranslatedTexts, and they can then be applied through
 * UpdateDocumentWithTranslations or SaveNewText. That record lets SaveNewText send an analytics
 * event when a saved text departs from a Maia suggestion. The record is cleared on reset, on each
 * new translation run and when the project closes.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.View.Texts;
using Zenranix.Modeler.Core.View.Texts.AnalyticsEvents;
using Zenranix.Modeler.Core.View.Texts.Maia;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.ProServiceConnector.Translator;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebEditors.Texts;

[Service]
internal class WebSystemTextsManager : IWebSystemTextsManager
{
    private readonly IProjectManager projectManager;
    private readonly IModelerSettingsManager modelerSettingsManager;
    private readonly IMaiaTranslationsGenerator aITranslationsGeneratorUI;
    private readonly IAnalyticsEventManager analyticsEventManager;
    /// <summary>
    /// Maps a system text key to the text Maia last suggested for it, for as long as no saved edit
    /// has departed from that suggestion.
    /// </summary>
    private Dictionary<string, string> maiaTranslatedTexts = new();

    public WebSystemTextsManager(
        IProjectManager projectManager,
        IModelerSettingsManager modelerSettingsManager,
        IMaiaTranslationsGenerator aITranslationsGeneratorUI,
        IAnalyticsEventManager analyticsEventManager)
    {
        this.projectManager = projectManager;
        this.modelerSettingsManager = modelerSettingsManager;
        this.aITranslationsGeneratorUI = aITranslationsGeneratorUI;
        this.analyticsEventManager = analyticsEventManager;

        // Clearing on close keeps suggestions from one project from being compared with edits made
        // in the next.
        projectManager.ProjectClosed += (IProject _, bool _) =>
        {
            maiaTranslatedTexts = new Dictionary<string, string>();
        };
    }

    public Result<SystemTextsEditorData> GetSystemTextsData()
    {
        // Any exception, including the one for a missing project, comes back as a failed result
        // rather than being thrown.
        try
        {
            var texts = GetSystemTextsCurrentValues();
            var showMaiaPanel = modelerSettingsManager.Settings.EnableAIGeneratedTranslation;
            var languageCode = projectManager.Project.ThrowIfNull().Settings.LanguageSettings.DefaultLanguageCode;
            var sourceLanguageDescription = Language.FromCode(languageCode).Description;
        
            return new SystemTextsEditorData(texts, showMaiaPanel, languageCode, sourceLanguageDescription);
        }
        catch (Exception exception)
        {
            return Result.Failure<SystemTextsEditorData>(exception);
        }
    }

    /// <summary>
    /// Has an entry for every built-in system text, not only those present in the project; a key
    /// missing from the project gets an empty current text. SingleOrDefault throws if the project
    /// holds two texts with the same key.
    /// </summary>
    private Dictionary<string, SystemTextValue> GetSystemTextsCurrentValues()
    {
        var systemTexts = projectManager.Project.SystemTextCollection.SystemTexts;
        var texts =
            SystemTextCollection.AllSystemTexts.ToDictionary(t => t.Key, t =>
                new SystemTextValue(systemTexts.SingleOrDefault(st => st.InternalKey == t.Key)?.CurrentText ?? "", t.Value));
        return texts;
    }

    public Result<Dictionary<string, SystemTextValue>> MaiaTranslate()
    {
        // The event is sent first, before any check, so it is counted even when the run fails.
        analyticsEventManager.SendEvent(() => new TranslationsAppliedAnalyticsEvent());
        var (sourceLanguageCode, currentLanguageCode, toBeTranslated) = GetTextsToTranslate();
        // Maps each text's ID, under which the generator returns results, back to its key; two
        // texts with the same ID would make ToDictionary throw.
        var textsToTranslate = toBeTranslated.ToDictionary(t => t.TextId, t => t.Key);

        // All is true for an empty list, so having nothing to translate also ends here with this
        // failure.
        if (toBeTranslated.All(t => string.IsNullOrEmpty(t.DefaultLanguageText)))
        {
            return Result.Failure<Dictionary<string, SystemTextValue>>(Localizations.I18n("The default language '{0}' has no default values to be used as the basis for translations to '{1}'", Language.FromCode(sourceLanguageCode).Description,
                Language.FromCode(currentLanguageCode).Description));
        }
        var textsPairsToTranslate = toBeTranslated.Select(d => (d.TextId, d.DefaultLanguageText)).ToArray();
        

        var result = aITranslationsGeneratorUI.Generate(currentLanguageCode, sourceLanguageCode, textsPairsToTranslate);
        if (result.Failed)
        {
            return Result.Failure<Dictionary<string, SystemTextValue>>(result.Exception, result.ErrorMessage);
        }
        var textPairsWithAI = result.Value;
        // Only the latest run's suggestions are tracked.
        maiaTranslatedTexts = new Dictionary<string, string>();
        var texts = GetSystemTextsCurrentValues();
        // Suggestions with an empty text are skipped, so those texts keep their current value in
        // the returned map and are not tracked.
        foreach (var (mxId, translation) in textPairsWithAI.Where(t => !string.IsNullOrEmpty(t.Value.Text)).ToList())
        {
            var key = textsToTranslate[mxId];
            texts[key].Text = translation.Text;
            maiaTranslatedTexts[key] = translation.Text;
        }
        
        return texts;
    }

    private (string sourceLanguageCode, string currentLanguageCode, List<TextToTranslate> toBeTranslated) GetTextsToTranslate()
    {
        // The source is the project's default language and the target is the language currently
        // selected in the modeler settings; a text with no source-language translation gets an
        // empty source text.
        var sourceLanguageCode = projectManager.Project.Settings.LanguageSettings.DefaultLanguageCode;
        var currentLanguageCode = modelerSettingsManager.Settings.GetCurrentLanguageCode(projectManager.Project);
        // Only records for which CanBeTranslated holds are kept.
        var toBeTranslated = projectManager.Project.SystemTextCollection.SystemTexts
            .Select(t => new TextToTranslate(
                t.InternalKey,
                t.TextText.ID.ToString(),
                t.TextText.FindTranslation(sourceLanguageCode)?.Text ?? "",
                t.TextText.CurrentText))
            .Where(d => d.CanBeTranslated).ToList();
        return (sourceLanguageCode, currentLanguageCode, toBeTranslated);
    
    }
    /// <summary>
    /// For en_US and nl_NL the current text goes back to the built-in English or Dutch value; for
    /// any other language that language's translation is deleted.
    /// </summary>
    public Result ResetTranslation()
    {
        
        var systemTextCollection = projectManager.Project.SystemTextCollection;
        var systemTexts = systemTextCollection.SystemTexts;
        var currentLanguageCode = modelerSettingsManager.Settings.GetCurrentLanguageCode(projectManager.Project);
        try
        {
            UndoManager.Do(systemTextCollection, "reset translations to default", () =>
            {
                foreach (var (internalKey, text) in systemTexts.Select(t => (t.InternalKey, t.TextText)))
                {
                    // Indexing throws when a project text's key is not among the built-in texts,
                    // and that exception ends in the failed result below.
                    var systemText = SystemTextCollection.AllSystemTexts[internalKey];
                    switch (currentLanguageCode)
                    {
                        case "en_US":
                            text.CurrentText = systemText.English;
                            break;
                        case "nl_NL":
                            text.CurrentText = systemText.Dutch;
                            break;
                        default:
                            text.Delete(currentLanguageCode);
                            break;
                    }
                }
            });
            // Cleared only after the reset has succeeded, so a failed reset keeps the tracked
            // suggestions.
            maiaTranslatedTexts = new Dictionary<string, string>();
        }
        catch (Exception e)
        {
            return Result.Failure(e, "Resetting the translations failed with an exception.");
        }

        return Result.Success();
    }

    public Result SaveNewText(string key, string newText)
    {
        var systemText = projectManager.Project.SystemTextCollection.SystemTexts.SingleOrDefault(t => t.InternalKey == key);
        if (systemText == null)
        {
            return Result.Failure("Text was not found in document.");
        }

        // An unchanged text returns at once, with no document edit and no analytics event.
        if (systemText.CurrentText == newText)
        {
            return Result.Success();
        }

        UndoManager.Do(projectManager.Project.SystemTextCollection, "edit system text", () =>
        {
            systemText.CurrentText = newText;
        });
        // Saving a text that differs from its Maia suggestion sends one edit event and stops
        // tracking that key, so later edits of the same text send none; saving exactly the
        // suggestion leaves it tracked.
        if (maiaTranslatedTexts.TryGetValue(key, out var originalTranslation) && originalTranslation != newText)
        {
            analyticsEventManager.SendEvent(() => new TranslationEditedAnalyticsEvent());
            maiaTranslatedTexts.Remove(key);
        }

        return Result.Success();
    }

    /// <summary>
    /// Applies the given key-to-text map inside a single UndoManager.Do call; keys with no matching
    /// project text are skipped, and texts that already match are not reassigned.
    /// </summary>
    public Result UpdateDocumentWithTranslations(Dictionary<string, string> translations)
    {
        try
        {
            var texts = projectManager.Project.SystemTextCollection;
            UndoManager.Do(texts, "apply Maia translations", () =>
            {
                foreach (var (key, text) in translations)
                {
                    var systemText = texts.SystemTexts.SingleOrDefault(t => t.InternalKey == key);
                    if (systemText == null)
                    {
                        continue;
                    }
                    
                    if (systemText.CurrentText != text)
                    {
                        systemText.CurrentText = text;
                    }
                }
            });
            

            return Result.Success();
        }
        catch (Exception exception)
        {
            return Result.Failure(exception, "Updating the document failed with an exception.");
        }
    }
}
