/*
 * Checks that LocalizableString converts through whatever provider Localizations holds. The
 * provider used here upper-cases plain text, prefixes the context, and picks singular or plural
 * text by count. Localizations.Init sets process-wide state, so every test class that relies on it
 * joins one collection with parallel runs turned off. Each of those classes also reinstalls the
 * provider in its constructor.
 */
using Xunit;
using Zenranix.StudioPro.ExtensionsAPI.Localization;

namespace Zenranix.StudioPro.ExtensionsAPI.Tests;

[CollectionDefinition(Name, DisableParallelization = true)]
public class LocalizationCollection
{
    public const string Name = "Localization";

    // Stands in for the IDE's translations: "translates" to upper case and fills in the values.
    class EchoProvider : ILocalizationProvider
    {
        public LocalizableString I18n(string text, params object[] values) =>
            new(text, string.Format(text, values).ToUpperInvariant());
        public LocalizableString I18nWithContext(string text, string context, params object[] values) =>
            new(text, $"{context}:" + string.Format(text, values));
        /// <summary>
        /// A count of 1 picks id, and any other count (0, 2, negative) picks pluralId. Count 2 with
        /// "{0} files" and value 2 gives "2 files". Unlike I18n, plural text is not upper-cased.
        /// </summary>
        public LocalizableString I18nPlural(string id, string pluralId, int count, params object[] values) =>
            new(count == 1 ? id : pluralId, string.Format(count == 1 ? id : pluralId, values));
        /// <summary>
        /// The context is dropped here, so this gives the same result as I18nPlural.
        /// </summary>
        public LocalizableString I18nPluralWithContext(string id, string pluralId, string context, int count, params object[] values) =>
            I18nPlural(id, pluralId, count, values);
    }

    public static void UseEchoProvider() => Localizations.Init(new EchoProvider());
}

[Collection(LocalizationCollection.Name)]
public class LocalizationTests
{
    public LocalizationTests() => LocalizationCollection.UseEchoProvider();

    [Fact]
    public void StringsConvertThroughTheProvider()
    {
        LocalizableString caption = "Open";
        string shown = caption;

        Assert.Equal("Open", caption.OriginalString);
        Assert.Equal("OPEN", shown);
        Assert.Equal("Marketplace:Installing 'X' 1...", (string)Localizations.I18nWithContext("Installing '{0}' {1}...", "Marketplace", "X", 1));
        Assert.Equal("2 files", Localizations.I18nPlural("{0} file", "{0} files", 2, 2).ToString());
    }

    [Fact]
    public void EmptyTextBecomesDefault()
    {
        LocalizableString empty = "";

        Assert.Equal(default, empty);
        Assert.Null((string)empty);
    }
}
