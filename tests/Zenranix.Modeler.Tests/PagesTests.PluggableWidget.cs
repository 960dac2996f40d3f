using System.IO;
using System.Linq;
using Ionic.Zip;
using Xunit;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.WebUI.Deployment;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.JSEngine.Manager;
using Zenranix.Modeler.WebUI.JSEngine.Values;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.Modeler.WebUI.WidgetPackages;

namespace Zenranix.Modeler.Tests
{
    /// <summary>
    /// A pluggable widget read from its package in the app's widgets folder,
    /// placed on a page, and its editor configuration run by the JS engine.
    /// </summary>
    public partial class PagesTests
    {
        [Fact]
        public void APluggableWidgetIsReadFromItsPackageAndItsEditorConfigHidesAPropertyAndChecksItOnAPage()
        {
            using var app = TestApps.Create("Shop", "Sales");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single();

            // A widget package (package.xml naming the widget's XML, its editorConfig.js beside it) in the app's widgets folder.
            var widgets = WebUILocations.GetWidgetsDirectory(app.Project);
            Directory.CreateDirectory(widgets);
            using (var zip = new ZipFile())
            {
                zip.AddEntry("package.xml", "<package xmlns=\"http://www.zenranix.com/package/1.0/\"><clientModule xmlns=\"http://www.zenranix.com/clientModule/1.0/\" name=\"Rating\" version=\"1.0.0\">"
                    + "<widgetFiles><widgetFile path=\"Rating.xml\"/></widgetFiles></clientModule></package>");
                zip.AddEntry("Rating.xml", "<widget xmlns=\"http://www.zenranix.com/widget/1.0/\" id=\"com.example.rating.Rating\" pluginWidget=\"true\"><name>Rating</name>"
                    + "<properties><propertyGroup caption=\"General\">"
                    + "<property key=\"stars\" type=\"integer\" defaultValue=\"5\"><caption>Stars</caption><description>The number of stars</description></property>"
                    + "<property key=\"showCaption\" type=\"boolean\" defaultValue=\"true\"><caption>Show caption</caption><description /></property>"
                    + "<property key=\"caption\" type=\"string\"><caption>Caption</caption><description /></property>"
                    + "</propertyGroup></properties></widget>");
                zip.AddEntry("Rating.editorConfig.js", @"
exports.getProperties = function (values, defaultProperties) {
    if (!values.showCaption)
        defaultProperties.forEach(function (group) { group.properties = group.properties.filter(function (p) { return p.key !== 'caption'; }); });
    return defaultProperties;
};
exports.check = function (values) {
    return values.stars < 1 ? [{ property: 'stars', message: 'A rating needs at least one star.' }] : [];
};");
                zip.Save(Path.Combine(widgets, "Rating.mpk"));
            }
            app.Project.RefreshWidgetPackages();
            var widgetType = app.Container.Resolve<IWidgetPackageManager>().FindWidgetType("com.example.rating.Rating");
            Assert.Equal(new[] { "stars", "showCaption", "caption" }, widgetType.ObjectType.PropertyTypes.Select(p => p.Key));

            // Placed on a page as a new app's feedback widget is, without its caption and with no stars.
            var page = new Page(module, "Home");
            module.AddDocument(page, true, info: new SilentProgressInfo());
            CustomWidget rating = null;
            app.Container.Resolve<IUpdaterFactory>().Create(app.Project).UpdateDocument(page, "place widget", () =>
            {
                page.MainWidget = rating = WidgetInstantiator.InstantiateWidget(page, widgetType);
                rating.Object.ResolveProperty("showCaption").Value.PrimitiveValue = "false";
                rating.Object.ResolveProperty("stars").Value.PrimitiveValue = "0";
            });

            // The properties pane shows what getProperties leaves; the page's check reports what check gives.
            Assert.Equal(new[] { "stars", "showCaption" }, app.Container.Resolve<IWidgetJsExtensionManager>().ComputeProperties(rating.Object).AllPropertyKeys());
            var problems = new Problems(null);
            page.Check(problems);
            Assert.Contains(problems.GetAllProblems(), p => p.Severity == ProblemSeverity.Error && p.Message.ToString() == "A rating needs at least one star.");

            // A visibility function that keeps its last result: its script fails once, for the widget's next values;
            // asked again for those values it runs the script again instead of giving the result of the values before.
            var engine = new Jint.Engine();
            var calls = 0;
            var visibility = new CachingVisibilityFunction(args => ++calls == 2 ? throw new System.InvalidOperationException("fails once") : engine.Evaluate("[{ caption: 'Run " + calls + "' }]"));
            var defaults = rating.Object.GenerateDefaultProperties();
            Assert.Equal("Run 1", visibility.ComputeProperties(rating.Object, defaults).Value.PropertyGroups.Single().Caption);
            app.Container.Resolve<IUpdaterFactory>().Create(app.Project).UpdateDocument(page, "more stars", () => rating.Object.ResolveProperty("stars").Value.PrimitiveValue = "3");
            Assert.Throws<System.InvalidOperationException>(() => visibility.ComputeProperties(rating.Object, defaults));
            Assert.Equal("Run 3", visibility.ComputeProperties(rating.Object, defaults).Value.PropertyGroups.Single().Caption);

            // A property's object headers, handed to the script and returned by it as they came, are read back.
            var withHeaders = new CustomWidgetPropertiesView(new[] { new CustomWidgetPropertyGroupView("General") });
            withHeaders.PropertyGroups[0].Properties.Add(new CustomWidgetPropertyView("columns", "Columns", "",
                new[] { new CustomWidgetObjectPropertiesView(new CustomWidgetPropertiesView(new CustomWidgetPropertyGroupView[0]), new[] { "Name" }) }, new[] { "Column" }));
            var echo = new CachingVisibilityFunction(args => args[1].Convert(engine));
            Assert.Equal(new[] { "Column" }, echo.ComputeProperties(rating.Object, withHeaders).Value.FindProperty("columns").Value.ObjectCaptions);
            // The same through the preview value the manager hands the script's getProperties.
            var previewValue = typeof(WidgetJsValues).Assembly.GetType("Zenranix.Modeler.WebUI.JSEngine.PreviewValues.PropertiesViewPreviewValue");
            var jsValue = previewValue.GetMethod("ToJsValue", new[] { typeof(CustomWidgetPropertiesView) }).Invoke(null, new object[] { withHeaders });
            var readBack = (Zenranix.Modeler.Utility.Result<CustomWidgetPropertiesView>)previewValue.GetMethod("ToPropertyGroupViews").Invoke(null, new[] { jsValue });
            Assert.Equal(new[] { "Column" }, readBack.Value.FindProperty("columns").Value.ObjectCaptions);
        }
    }
}
