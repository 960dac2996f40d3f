/*
 * Checks what the extension base classes give their subclasses: settings that exist only once the
 * host has supplied them, event subscriptions kept per event type, and context menus and
 * consistency checks routed by structure type. DocumentMenus wraps the base class's protected
 * members in public methods so the facts can reach them. Configuration and ConfigurationService
 * give composition a fixed configuration to import.
 */
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Globalization;
using Xunit;
using Zenranix.StudioPro.ExtensionsAPI.ConsistencyCheck;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.Events;
using Zenranix.StudioPro.ExtensionsAPI.UI.Menu;

namespace Zenranix.StudioPro.ExtensionsAPI.Tests;

public class ExtensionBaseTests
{
    class Configuration : IConfiguration
    {
        public ThemeSupport Theme => ThemeSupport.Dark;
        public ServicesEnvironment TargetServices => ServicesEnvironment.Production;
        public string ZenranixVersion => "10.0.0";
        public string LatestSupportedLegacyZenranixVersion => "9.24.0";
        public string EarliestSupportedLegacyZenranixVersion => "9.0.0";
        public CultureInfo CurrentLanguage => CultureInfo.InvariantCulture;
    }

    class ConfigurationService : IConfigurationService
    {
        public IConfiguration Configuration { get; set; } = new Configuration();
    }

    class DocumentMenus : ContextMenuExtension<IDocument>
    {
        public IConfiguration ReadConfiguration() => Configuration;
        public Uri ReadWebServerBaseUrl() => WebServerBaseUrl;
        public IEventSubscription On<TEvent>(Action<TEvent> handler) where TEvent : IEvent => Subscribe(handler);
        public void Off(IEventSubscription subscription) => Unsubscribe(subscription);

        /// <summary>
        /// One menu per element, captioned with the element's name, so a fact can tell which
        /// element was passed.
        /// </summary>
        public override IEnumerable<MenuViewModel> GetContextMenus(IDocument element) =>
            [new MenuViewModel("Rename " + element.Name, () => { })];
    }

    [Fact]
    public void ConfigurationComesFromTheImportedServiceOnceComposed()
    {
        var extension = new DocumentMenus();
        // Before composition there is no configuration service, so reading Configuration throws.
        Assert.Throws<InvalidOperationException>(() => extension.ReadConfiguration());

        var container = new CompositionContainer();
        container.ComposeExportedValue<IConfigurationService>(new ConfigurationService());
        // MEF fills the extension's import with the exported service, and Configuration is then
        // read through it.
        container.SatisfyImportsOnce(extension);

        Assert.Equal(ThemeSupport.DarkTheme, extension.ReadConfiguration().Theme);
    }

    [Fact]
    public void EventSubscriptionsAreKeptPerEventTypeUntilUnsubscribed()
    {
        var extension = new DocumentMenus();
        var received = new List<string>();
        var loaded = extension.On<ExtensionLoaded>(_ => received.Add("loaded"));
        extension.On<UserSignedIn>(_ => received.Add("signed in"));

        // ToList copies the subscriptions before any is invoked, so the handlers do not run over a
        // live enumeration.
        foreach (var subscription in extension.GetSubscriptionsFor<ExtensionLoaded>().ToList())
            subscription.Invoke(new ExtensionLoaded());

        Assert.Equal(new[] { "loaded" }, received);
        extension.Off(loaded);
        // Unsubscribing the same subscription twice does not throw, and the other event type's
        // subscription stays in place.
        extension.Off(loaded);
        Assert.Empty(extension.GetSubscriptionsFor<ExtensionLoaded>());
        Assert.Single(extension.GetSubscriptionsFor<UserSignedIn>());
    }

    [Fact]
    public void WebServerUrlIsAvailableAfterTheHostSetsIt()
    {
        var extension = new DocumentMenus();
        var changes = 0;
        extension.OnWebServerBaseUrlChanged += () => changes++;
        Assert.Throws<InvalidOperationException>(() => extension.ReadWebServerBaseUrl());

        // Setting the same address twice raises the change event once, as changes ending at 1
        // shows.
        extension.InitWebServerBaseUrl(new Uri("http://localhost:8080/"));
        extension.InitWebServerBaseUrl(new Uri("http://localhost:8080/"));

        Assert.Equal(new Uri("http://localhost:8080/"), extension.ReadWebServerBaseUrl());
        Assert.Equal(1, changes);
    }

    [Fact]
    public void ContextMenusAreAskedForTheirOwnStructureType()
    {
        IContextMenuExtension extension = new DocumentMenus();

        Assert.Equal(typeof(IDocument), extension.StructureType);
        Assert.Equal("Rename Doc", Assert.Single(extension.GetContextMenusInternal(new FakeDocument())).Caption);
        // A structure of the wrong type fails with InvalidCastException and is not skipped.
        Assert.Throws<InvalidCastException>(() => extension.GetContextMenusInternal("not a document"));
    }

    class ExcludedDocumentCheck : ConsistencyCheckExtension<IDocument>
    {
        public override IEnumerable<ConsistencyError> Check(IDocument structure, IModel model) =>
            structure.Excluded ? [new ConsistencyError("Excluded", structure)] : [];
    }

    /// <summary>
    /// An element that is not a document, used for the type-routing fact.
    /// </summary>
    class OtherStructure : IElement
    {
        public string Id => "x";
        public IStructure? Container => null;
    }

    [Fact]
    public void ConsistencyChecksOnlySeeTheirStructureType()
    {
        IConsistencyCheckExtension check = new ExcludedDocumentCheck();

        Assert.Equal(typeof(IDocument), check.StructureType);
        // The model is passed as null, since this check reads only the structure.
        Assert.Single(check.CheckInternal(new FakeDocument { Excluded = true }, null!));
        // Unlike a context menu, a check given a structure of another type returns no errors and
        // does not throw.
        Assert.Empty(check.CheckInternal(new OtherStructure(), null!));
    }
}
