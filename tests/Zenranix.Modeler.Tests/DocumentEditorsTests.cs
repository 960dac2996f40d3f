using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.TabbedEditors;
using Zenranix.Modeler.DataStorage.DataSets;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.WebUI.Forms;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.ActionButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls;
using Timer = System.Windows.Forms.Timer;

namespace Zenranix.Modeler.Tests
{
    /// <summary>
    /// Every document of an app opens in its editor, as the app explorer opens it (IDocumentViewManager.EditDocument
    /// from the start's container). A tabbed editor opens in the dock, whose host of a WinForms editor (TabbedEditorHost) has
    /// only a WPF handler: here it is the test's, which keeps the editor it is handed. A modal editor's dialog hosts its (Eto)
    /// form in WPF too (033's LegacyEmbedder): the form is built as its provider builds it.
    /// </summary>
    public class DocumentEditorsTests
    {
        internal sealed class EditorHost : Eto.Wpf.Forms.PlainControlHandler<TabbedEditorHost, TabbedEditorHost.ITabbedEditorHostCallback>, TabbedEditorHost.ITabbedEditorHostHandler
        {
            public ITabbedEditor Editor { get; private set; }

            public void Init() => Editor = Callback.LegacyEditor;

            public void RebuildContents() { }
        }

        private static TestApps CreateApp()
        {
            var app = TestApps.Create(TestApps.Core, "Shop", "Sales");
            Eto.Platform.Instance.Add<TabbedEditorHost.ITabbedEditorHostHandler>(() => new EditorHost());
            return app;
        }

        // The app's editors closed (without saving) before the app is, as the IDE's closing of an app closes them: the core is
        // shared with the other tests.
        internal static void CloseEditors(TestApps app)
        {
            var editors = app.Container.Resolve<Core.Gui.ITabbedEditorManager>();
            foreach (var editor in editors.GetAllEditors().ToList())
                editors.UnsafeCloseEditor(editor);
        }

        private static Folder AddFolder(TestApps app)
        {
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Sales");
            var folder = new Folder(module, "Orders");
            module.AddFolder(folder);
            app.Container.Resolve<IStorageUI>().SaveUnit(app.Project, folder, new SilentProgressInfo());
            return folder;
        }

        // Opens the document as the explorer does and gives the editor the dock shows for it.
        private static Control Open(TestApps app, IDocument document)
        {
            app.Container.Resolve<IDocumentViewManager>().EditDocument(document, default(FocusInfo));
            var tab = app.Container.Resolve<Core.Gui.ITabbedEditorManager>().GetEditor(document);
            Assert.NotNull(tab);
            var host = ((Eto.Forms.Container)tab).Children.OfType<TabbedEditorHost>().First();
            return (Control)((EditorHost)host.Handler).Editor;
        }

        // The query box colours with the colour scheme, as the start sets it (Program.InitStyles).
        static DocumentEditorsTests()
        {
            try
            {
                StartSettingsTests.InitStyles();
            }
            catch (System.InvalidOperationException)
            {
                // the theme colours were registered already
            }
        }

        // The form editor's page editor names the documentation's address (its theme settings warning): a local one.
        [Fact]
        public void APageAndALayoutOpenInTheFormEditor()
        {
            var failure = DeploymentTests.RunWithAppSettings(OpenAPageAndALayout, ("DocumentationUrl", $"http://localhost:{TestApps.FreeLocalPort()}/"));
            Assert.True(failure == null, failure);
        }

        private static void OpenAPageAndALayout()
        {
            try
            {
                using var app = CreateApp();
                var folder = AddFolder(app);
                var layout = new Layout(folder, "Default");
                folder.AddDocument(layout, true, info: new SilentProgressInfo());
                var page = new Page(folder, "OrderOverview");
                folder.AddDocument(page, true, info: new SilentProgressInfo());

                try
                {
                    Assert.Same(page, Assert.IsType<FormEditor>(Open(app, page)).Form);
                    Assert.Same(layout, Assert.IsType<FormEditor>(Open(app, layout)).Form);
                }
                finally
                {
                    CloseEditors(app);
                }
            }
            catch (System.Exception e)
            {
                System.AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
        }

        // Delete on a button selected in the form editor, as the Edit menu and the Delete key hand it to the tab,
        // runs as one undo step.
        [Fact]
        public void AButtonDeletedFromAPageInTheFormEditorIsGoneAndOneUndoBringsItBack()
        {
            var failure = DeploymentTests.RunWithAppSettings(DeleteAButtonAndUndo, ("DocumentationUrl", $"http://localhost:{TestApps.FreeLocalPort()}/"));
            Assert.True(failure == null, failure);
        }

        private static void DeleteAButtonAndUndo()
        {
            try
            {
                using var app = CreateApp();
                var folder = AddFolder(app);
                var layout = new Layout(folder, "Default");
                UndoManager.Do(layout, "placeholder", () => layout.Widget = new Placeholder(layout) { Name = Page.MAIN_PLACEHOLDER_NAME });
                folder.AddDocument(layout, true, info: new SilentProgressInfo());
                var page = app.Container.Resolve<IPageInstantiator>().InstantiatePage(folder, "Home", layout, new Utility.Option<PageTemplateItem>(), "en_US",
                    p => UndoManager.Do(p, "button", () => p.MainWidget = new ActionButton(p, "en_US", "Order")));
                folder.AddDocument(page, true, info: new SilentProgressInfo());
                var button = page.MainWidget;

                try
                {
                    var editor = Assert.IsType<FormEditor>(Open(app, page));
                    editor.FocusElement(new FocusInfo(button, true));
                    editor.HandleEditAction(Utility.EditAction.Delete);
                    Assert.Null(page.MainWidget);

                    editor.HandleEditAction(Utility.EditAction.Undo);
                    Assert.Same(button, page.MainWidget);
                }
                finally
                {
                    CloseEditors(app);
                }
            }
            catch (System.Exception e)
            {
                System.AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
        }

        private static IEnumerable<Control> Descendants(Control control) =>
            control.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Descendants(child)));

        private static T Named<T>(Control control, string name) where T : Control =>
            Descendants(control).OfType<T>().Single(c => c.Name == name);

        // Clicks the grid's Add button; once the dialog it opens is up, fills it in and clicks OK.
        private static void AddThroughDialog<TForm>(Control editor, string grid, string name, DataType type) where TForm : Form
        {
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, args) =>
                {
                    var form = Application.OpenForms.OfType<TForm>().FirstOrDefault(f => f.Visible);
                    if (form == null)
                        return;
                    timer.Stop();
                    Named<TextBox>(form, "txtName").Text = name;
                    Named<DataTypeControl>(form, "dataTypeControl").SetDataType(type);
                    ((Button)form.AcceptButton).PerformClick();
                };
                timer.Start();
                var toolStrip = Descendants(Named<Control>(editor, grid)).OfType<ToolStrip>().Single();
                toolStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Add").PerformClick();
            }
        }

        [Fact]
        public void ADataSetOpensInItsEditorWhereColumnsAndParametersAreAddedAndTheQueryIsChecked()
        {
            using var app = CreateApp();
            var folder = AddFolder(app);
            var dataSet = new DataSet(folder, "Orders");
            folder.AddDocument(dataSet, true, info: new SilentProgressInfo());

            // The editor's controls and dialogs install a WinForms synchronization context on this thread: a later test's
            // progress dialog would wait for a completion posted to a loop that never runs. The thread's context is put back.
            var context = System.Threading.SynchronizationContext.Current;
            try
            {
                var editor = Assert.IsType<DataSetEditor>(Open(app, dataSet));
                using (var window = new Form())
                {
                    // Shown as the dock shows it.
                    window.Controls.Add(editor);
                    window.Show();

                    AddThroughDialog<DataSetParameterForm>(editor, "grdParameters", "Since", DataType.DateTime);
                    var parameter = dataSet.Parameters.Single();
                    Assert.Equal("Since", parameter.Name);
                    Assert.Equal(DataType.DateTime, parameter.Type);

                    // A query in which the entity names no entity of the app: the query box lists the error.
                    var query = Named<Utility.TextEditor.TextEditorControl>(editor, "txtQuery");
                    query.Text = "SELECT o.Number FROM Sales.Missing AS o";
                    var errors = Named<DataGridView>(query, "grdErrors");
                    Assert.NotEqual(0, errors.RowCount);
                    Assert.Contains("Missing", (string)errors.Rows[0].Cells[3].Value);
                    // Coloured by the query's tokens: the words as keywords, the names as identifiers (seen with the
                    // errors hidden, which are marked red).
                    query.ShowErrors = false;
                    query.Text = query.Text;
                    var text = Named<RichTextBox>(query, "rtfText");
                    text.Select(0, "SELECT".Length);
                    Assert.Equal(Controls.TextEditors.TextEditorStyling.KeywordStyle.Color.ToArgb(), text.SelectionColor.ToArgb());
                    text.Select(query.Text.IndexOf("Number"), "Number".Length);
                    Assert.Equal(Controls.TextEditors.TextEditorStyling.IdentifierStyle.Color.ToArgb(), text.SelectionColor.ToArgb());

                    // The Java action source, whose columns are added through the column dialog.
                    Named<RadioButton>(editor, "radJavaAction").Checked = true;
                    var source = Assert.IsType<JavaDataSetSource>(dataSet.Source);
                    AddThroughDialog<DataSetColumnForm>(editor, "grdColumns", "Total", DataType.Integer);
                    var column = source.Columns.Single();
                    Assert.Equal("Total", column.Name);
                    Assert.Equal(DataType.Integer, column.Type);
                }
            }
            finally
            {
                CloseEditors(app);
                System.Threading.SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        // OK with an empty parameter name shows the code's message in an error box that closes, and the
        // parameter dialog stays open.
        [Fact]
        public void AnEmptyParameterNameInTheDataSetEditorGivesTheCodesMessageAndKeepsTheDialogOpen()
        {
            using var app = CreateApp();
            var folder = AddFolder(app);
            var dataSet = new DataSet(folder, "Orders");
            folder.AddDocument(dataSet, true, info: new SilentProgressInfo());
            var context = System.Threading.SynchronizationContext.Current;
            try
            {
                var editor = Assert.IsType<DataSetEditor>(Open(app, dataSet));
                using var window = new Form();
                window.Controls.Add(editor);
                window.Show();
                string message = null;
                var submitted = false;
                var waited = 0;
                var keptOpen = false;
                using (var timer = new Timer { Interval = 100 })
                {
                    timer.Tick += (sender, args) =>
                    {
                        var error = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "DialogUtil" && f.Visible);
                        var dialog = Application.OpenForms.OfType<DataSetParameterForm>().FirstOrDefault(f => f.Visible);
                        if (error != null)
                        {
                            message = Descendants(error).OfType<Label>().Single().Text;
                            error.Close();
                        }
                        else if (dialog != null && !submitted)
                        {
                            submitted = true;
                            Named<TextBox>(dialog, "txtName").Text = "";
                            dialog.BeginInvoke(() => ((Button)dialog.AcceptButton).PerformClick());
                        }
                        else if (dialog != null && (message != null || ++waited > 50))
                        {
                            // Closed by Cancel once the error box was closed (or when none came).
                            timer.Stop();
                            keptOpen = true;
                            ((Button)dialog.CancelButton).PerformClick();
                        }
                    };
                    timer.Start();
                    var toolStrip = Descendants(Named<Control>(editor, "grdParameters")).OfType<ToolStrip>().Single();
                    toolStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Add").PerformClick();
                }

                Assert.Equal(NameUtil.ValidateNewName("", DataSetParameter.NameConfig, new string[0]).ErrorMessage, message);
                Assert.True(keptOpen);
                Assert.Empty(dataSet.Parameters);
            }
            finally
            {
                CloseEditors(app);
                System.Threading.SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        // Module settings and the app's conversions open in a modal editor: the view manager finds their providers (without one
        // it throws, as it did). The dialog hosts the editor's (Eto) form in WPF, which does not run here; the module settings
        // form is built as its provider builds it, with its title from the part's resources, and switches the export type on
        // the model's export level and protected module type.
        [Fact]
        public void ModuleSettingsAndTheAppsConversionsOpenInTheirModalEditors()
        {
            // The view manager's providers include the microflow editor's, whose assist reads the analytics settings (a
            // local Pro service).
            var failure = DeploymentTests.RunWithAppSettings(OpenModuleSettingsAndTheAppsConversions, ("ProService", TestApps.ProService));
            Assert.True(failure == null, failure);
        }

        private static void OpenModuleSettingsAndTheAppsConversions()
        {
            try
            {
                OpenModuleSettingsAndTheAppsConversionsInDomain();
            }
            catch (System.Exception e)
            {
                System.AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
        }

        private static void OpenModuleSettingsAndTheAppsConversionsInDomain()
        {
            using var app = CreateApp();
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Sales");
            var viewManager = app.Container.Resolve<IDocumentViewManager>();

            Assert.True(viewManager.HasModalEditor(module.ModuleSettings));
            Assert.True(viewManager.HasModalEditor(((Project)app.Project).ProjectConversion));

            var form = (Common.Editors.DefaultModalPropertiesSpec)System.Activator.CreateInstance(
                typeof(Program).Assembly.GetType("Zenranix.Modeler.Core.View.Settings.ModuleSettings.ModuleSettingsForm"),
                module.ModuleSettings, app.Container.Resolve<Zenranix.Common.IUrlResolver>(), app.Container.Resolve<Analytics.Events.IAnalyticsEventManager>(),
                app.Container.Resolve<UIFramework.IDialogManager>(), app.Container.Resolve<Utility.IDialogs>(),
                app.Container.Resolve<Utility.CommandLine.IOptionProvider>(), app.Container.Resolve<Extensibility.IDevExtensionsGatherer>());
            Assert.Equal("Module Settings", form.Title);

            var exportType = form.GetType().GetProperty("ExportType", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            Assert.Equal(Core.ModuleExportType.Source, exportType.GetValue(form));
            Undo.UndoManager.Do(module.ModuleSettings, "export type", () => exportType.SetValue(form, Core.ModuleExportType.AddOn));
            Assert.Equal(Core.ModuleExportType.AddOn, ProtectedModules.ProtectedModuleExtensions.GetExportType(module.ModuleSettings));
            Undo.UndoManager.Do(module.ModuleSettings, "export type", () => exportType.SetValue(form, Core.ModuleExportType.Source));
            Assert.Equal(ModuleExportLevel.Source, module.ModuleSettings.ExportLevel);
        }
    }
}
