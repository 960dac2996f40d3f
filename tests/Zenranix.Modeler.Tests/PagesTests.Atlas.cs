using System.IO;
using System.Linq;
using Xunit;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.WebUI.Atlas;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;
using Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.DivContainers;
using Zenranix.ModelSDK.Client;

namespace Zenranix.Modeler.Tests
{
    public partial class PagesTests
    {
        [Fact]
        public void TheDesignPropertiesTheThemeDefinesForAContainerAreOfferedForAContainerOnAPage()
        {
            using var app = TestApps.Create("Shop", "Sales");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single();
            // The module's theme source defines a toggle for containers and a dropdown for buttons.
            var file = AtlasLocations.GetDesignPropertiesFile(module, SupportedPlatform.Web);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, @"{
  ""DivContainer"": [ { ""name"": ""Card"", ""type"": ""Toggle"", ""description"": ""Shows the container as a card."", ""class"": ""card"" } ],
  ""ActionButton"": [ { ""name"": ""Size"", ""type"": ""Dropdown"", ""description"": ""The size of the button."", ""options"": [ { ""name"": ""Large"", ""class"": ""btn-lg"" } ] } ]
}");
            // As the opener ends, the plug-ins are told that the app is open (here only the theme's:
            // the others are not initialised in a test).
            app.Container.ResolveAll<IPlugin>().Single(p => p.GetType().Name == "AtlasPlugin").HandleProjectOpened(app.Project);

            var layout = new Layout(module, "Default");
            UndoManager.Do(layout, "placeholder", () => layout.Widget = new Placeholder(layout) { Name = Page.MAIN_PLACEHOLDER_NAME });
            module.AddDocument(layout, true, info: new SilentProgressInfo());
            var page = app.Container.Resolve<IPageInstantiator>().InstantiatePage(module, "Home", layout, new Option<PageTemplateItem>(), "en_US",
                p => UndoManager.Do(p, "container", () => p.MainWidget = new DivContainer(p)));
            module.AddDocument(page, true, info: new SilentProgressInfo());

            // The page editor's properties of the container offer the theme's design properties of containers.
            var container = Assert.IsType<DivContainer>(page.MainWidget);
            var offered = app.Container.Resolve<IThemeSettingsManager>().GetApplicableDesignProperties(container).ToList();
            var card = Assert.Single(offered);
            Assert.Equal("Card", card.Name);
            Assert.Equal(DesignPropertyType.Toggle, card.Type);
        }
    }
}
