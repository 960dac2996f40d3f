using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Tests
{
    /// <summary>
    /// The microflow editor (076) as the app explorer opens it, through the IDE's document view manager.
    /// </summary>
    public class MicroflowEditorTests
    {
        // The flow objects draw with the colour scheme: its tables and the theme, as the start sets them (Program.InitStyles).
        static MicroflowEditorTests()
        {
            try
            {
                StartSettingsTests.InitStyles();
            }
            catch (InvalidOperationException)
            {
                // the theme colours were registered already
            }
        }

        private const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        // A member of the editor (internal to the IDE) by name, searched up its base classes.
        private static object Get(object target, string name)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var property = type.GetProperty(name, Members | BindingFlags.DeclaredOnly);
                if (property != null)
                    return property.GetValue(target);
                var field = type.GetField(name, Members | BindingFlags.DeclaredOnly);
                if (field != null)
                    return field.GetValue(target);
            }
            throw new MissingMemberException(target.GetType().Name, name);
        }

        // The document opened as the app explorer opens it (DocumentUtil.Edit): the document view manager finds the
        // document's view provider, whose tab (HostedTabbedEditor) makes the editor through the microflow editor
        // factory and then hosts it in a TabbedEditorHost; that host's only handler is 024's WPF WindowsFormsHost,
        // which does not load under Mono, so the tests' platform has none and the opening stops there. The editor
        // itself is then made as the view provider made it, by the same factory.
        private static TabbedEditorControl OpenEditor(TestApps app, IDocument document)
        {
            var stop = Assert.Throws<InvalidOperationException>(() => app.Container.Resolve<IDocumentViewManager>().EditDocument(document, default(FocusInfo)));
            Assert.Contains("TabbedEditorHost' could not be found in this platform", stop.Message);
            Assert.Contains(stop.StackTrace.Split('\n'), line => line.Contains("MicroflowBaseViewProvider"));

            var factoryType = typeof(Program).Assembly.GetType("Zenranix.Modeler.Microflows.IMicroflowEditorFactory");
            var factory = app.Container.Resolve(factoryType);
            var editor = (TabbedEditorControl)factoryType.GetMethod("Create").Invoke(factory, new object[] { document });
            Assert.Equal("MicroflowEditor", editor.GetType().Name);
            Assert.Same(document, editor.Document);
            return editor;
        }

        // The view port pixel that shows the canvas point (the canvas's own ToViewPort).
        private static Point Pixel(AutoCanvas canvas, Point canvasPoint) =>
            (Point)typeof(AutoCanvas).GetMethod("ToViewPort", Members, null, new[] { typeof(Point) }, null).Invoke(canvas, new object[] { canvasPoint });

        // A mouse event on the canvas's view port, as Windows sends it: at the view port pixel that shows the canvas point.
        private static void Mouse(AutoCanvas canvas, string what, Point canvasPoint)
        {
            var pixel = Pixel(canvas, canvasPoint);
            var args = new MouseEventArgs(MouseButtons.Left, 1, pixel.X, pixel.Y, 0);
            canvas.ViewPort.GetType().GetMethod("On" + what, Members, null, new[] { typeof(MouseEventArgs) }, null).Invoke(canvas.ViewPort, new object[] { args });
        }

        private static void Drag(AutoCanvas canvas, Point from, Point to)
        {
            Mouse(canvas, "MouseDown", from);
            Mouse(canvas, "MouseMove", to);
            Mouse(canvas, "MouseUp", to);
        }

        // The canvas's view port painted as Windows has it paint (the editor draws the microflow through its view, then
        // its state's overlay, the assist view and the animations), on a white bitmap.
        private static Bitmap Render(AutoCanvas canvas)
        {
            var bitmap = new Bitmap(1200, 900);
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                canvas.ViewPort.GetType().GetMethod("OnPaint", Members).Invoke(canvas.ViewPort, new object[] { new PaintEventArgs(graphics, new Rectangle(0, 0, bitmap.Width, bitmap.Height)) });
            }
            return bitmap;
        }

        private static int InkAround(Bitmap bitmap, Point point)
        {
            int ink = 0;
            for (int x = point.X - 10; x <= point.X + 10; x++)
                for (int y = point.Y - 10; y <= point.Y + 10; y++)
                    if (bitmap.GetPixel(x, y).ToArgb() != Color.White.ToArgb())
                        ink++;
            return ink;
        }

        // A new document of the flow's type, as its document type makes one (a start and an end event joined by a flow),
        // added to the module.
        private static T Add<T>(IModule module, T flow) where T : MicroflowBase
        {
            flow.Init();
            module.AddDocument(flow, false, info: new SilentProgressInfo());
            return flow;
        }

        // The view providers the document view manager goes through make 066's analytics settings provider, which
        // needs the Pro service's address: the run's stand-in (TestApps.ProService).
        [Fact]
        public void AMicroflowOpensInTheMicroflowEditorWhoseStatesAddConnectAndMoveObjectsThatUndoTakesBack()
        {
            var failure = DeploymentTests.RunWithAppSettings(EditFlows, ("ProService", TestApps.ProService));
            Assert.True(failure == null, failure);
        }

        private static void EditFlows()
        {
            try
            {
                EditFlowsInTheEditor();
            }
            catch (Exception e)
            {
                AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
        }

        private static void EditFlowsInTheEditor()
        {
            using var app = TestApps.Create("Flows", "Sales");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single();
            // As the microflow document type makes a new microflow: a start event at (100, 200) and an end event at
            // (700, 200), joined by a flow.
            var microflow = Add(module, new Microflow(module, "ProcessOrder"));

            var editor = OpenEditor(app, microflow);
            var canvas = (AutoCanvas)Get(editor, "Canvas");
            var end = microflow.GetAll<EndEvent>().Single();
            Assert.Single(microflow.Flows);

            // The toolbar's "Action activity" button starts placing one; the mouse puts it at (400, 400).
            var toolStrip = (ToolStrip)Get(editor, "toolStrip");
            toolStrip.Items.OfType<ToolStripButton>().Single(b => b.ToolTipText == "Action activity").PerformClick();
            Mouse(canvas, "MouseMove", new Point(400, 400));
            Mouse(canvas, "MouseUp", new Point(400, 400));
            var activity = microflow.GetAll<ActionActivity>().Single();
            Assert.Equal(new Point(400, 400), activity.GetMiddlePoint());
            Assert.Same(activity, editor.Selection.GetSingle());
            Assert.True(editor.IsInNeutralMode);

            // From the selected activity's top connection point a flow is drawn onto the end event.
            var top = activity.GetConnectionPoints().Single(p => p.Index == 0).Point;
            Drag(canvas, top, end.GetMiddlePoint());
            var flow = microflow.Flows.OfType<SequenceFlow>().Single(f => f.Origin == activity);
            Assert.Same(end, flow.Destination);
            Assert.True(editor.IsInNeutralMode);

            // The activity is dragged by (-100, +120).
            editor.Selection.Set(activity);
            Drag(canvas, new Point(400, 400), new Point(300, 520));
            Assert.Equal(new Point(300, 520), activity.GetMiddlePoint());

            // The view draws the activity where it is now, no longer where it was (looked at left of the middle, away
            // from the new flow, which leaves the activity's top towards the end event).
            using (var bitmap = Render(canvas))
            {
                Assert.True(InkAround(bitmap, Pixel(canvas, new Point(260, 505))) > 100);
                Assert.Equal(0, InkAround(bitmap, Pixel(canvas, new Point(360, 385))));
            }

            // Undo takes each step back: the move, the flow, the new activity.
            microflow.UndoManager.Undo();
            Assert.Equal(new Point(400, 400), activity.GetMiddlePoint());
            microflow.UndoManager.Undo();
            Assert.DoesNotContain(microflow.Flows, f => f.Origin == activity);
            microflow.UndoManager.Undo();
            Assert.Empty(microflow.GetAll<ActionActivity>());
            Assert.Single(microflow.Flows);

            // Two selected activities dropped onto a flow: the expansion takes a single object only, so the flow under the
            // pointer is looked up for each, and the one dropped on it is inserted into it.
            var placeOrder = Add(module, new Microflow(module, "PlaceOrder"));
            var secondEditor = OpenEditor(app, placeOrder);
            var secondCanvas = (AutoCanvas)Get(secondEditor, "Canvas");
            foreach (var at in new[] { new Point(300, 400), new Point(500, 400) })
            {
                ((ToolStrip)Get(secondEditor, "toolStrip")).Items.OfType<ToolStripButton>().Single(b => b.ToolTipText == "Action activity").PerformClick();
                Mouse(secondCanvas, "MouseMove", at);
                Mouse(secondCanvas, "MouseUp", at);
            }
            var first = placeOrder.GetAll<ActionActivity>().Single(a => a.GetMiddlePoint() == new Point(300, 400));
            secondEditor.Selection.Set(first);
            secondEditor.Selection.Add(placeOrder.GetAll<ActionActivity>().Single(a => a != first));
            // Both are moved by (0, -200) onto the flow from the start event (100, 200) to the end event (700, 200).
            Drag(secondCanvas, new Point(300, 400), new Point(300, 200));
            Assert.Equal(new Point(300, 200), first.GetMiddlePoint());
            Assert.Same(first, placeOrder.Flows.OfType<SequenceFlow>().Single(f => f.Origin is StartEvent).Destination);
            Assert.IsType<EndEvent>(placeOrder.Flows.OfType<SequenceFlow>().Single(f => f.Origin == first).Destination);

            // A nanoflow and a rule open in the same editor.
            OpenEditor(app, Add(module, new Nanoflow(module, "ShowOrder")));
            OpenEditor(app, Add(module, new Rule(module, "IsValid")));
        }
    
        // A drag left with Escape is rolled back as a whole: the object is where it was and there is no step to undo.
        [Fact]
        public void EscapeDuringADragPutsTheObjectBackAndLeavesNothingToUndo()
        {
            var failure = DeploymentTests.RunWithAppSettings(EscapeADrag, ("ProService", TestApps.ProService));
            Assert.True(failure == null, failure);
        }

        private static void EscapeADrag()
        {
            try
            {
                using var app = TestApps.Create("Flows", "Sales");
                var module = app.Project.GetModules(ModuleTypeFilter.Source).Single();
                var microflow = Add(module, new Microflow(module, "ProcessOrder"));
                var editor = OpenEditor(app, microflow);
                var canvas = (AutoCanvas)Get(editor, "Canvas");
                var start = microflow.GetAll<StartEvent>().Single();
                var lastStep = microflow.UndoManager.UndoDescription.ToString();

                Mouse(canvas, "MouseDown", new Point(100, 200));
                Mouse(canvas, "MouseMove", new Point(160, 320));
                Assert.Equal(new Point(160, 320), start.GetMiddlePoint());
                canvas.ViewPort.GetType().GetMethod("OnKeyDown", Members).Invoke(canvas.ViewPort, new object[] { new KeyEventArgs(Keys.Escape) });

                Assert.Equal(new Point(100, 200), start.GetMiddlePoint());
                Assert.True(editor.IsInNeutralMode);
                Assert.False(microflow.UndoManager.IsInTransaction);
                Assert.Equal(lastStep, microflow.UndoManager.UndoDescription.ToString());
            }
            catch (Exception e)
            {
                AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
        }

        // A drag over the canvas freezes the assist's hover; one that leaves the canvas (or is cancelled) without a drop ends that.
        [Fact]
        public void ADragThatLeavesTheCanvasWithoutADropLetsTheAssistFollowTheMouseAgain()
        {
            var failure = DeploymentTests.RunWithAppSettings(LeaveADrag, ("ProService", TestApps.ProService));
            Assert.True(failure == null, failure);
        }

        private static void LeaveADrag()
        {
            try
            {
                using var app = TestApps.Create("Flows", "Sales");
                var module = app.Project.GetModules(ModuleTypeFilter.Source).Single();
                var editor = OpenEditor(app, Add(module, new Microflow(module, "ProcessOrder")));
                var canvas = (AutoCanvas)Get(editor, "Canvas");
                var assist = Get(Get(editor, "zenranixAssistView"), "view");
                Assert.Equal("ZenranixAssistView", assist.GetType().Name);

                var pixel = Pixel(canvas, new Point(400, 400));
                var drag = new DragEventArgs(new DataObject(DataFormats.UnicodeText, "text"), 0, pixel.X, pixel.Y, DragDropEffects.All, DragDropEffects.None);
                canvas.ViewPort.GetType().GetMethod("OnDragOver", Members).Invoke(canvas.ViewPort, new object[] { drag });
                Assert.True((bool)Get(assist, "isDragging"));
                canvas.ViewPort.GetType().GetMethod("OnDragLeave", Members).Invoke(canvas.ViewPort, new object[] { EventArgs.Empty });

                Assert.False((bool)Get(assist, "isDragging"));
            }
            catch (Exception e)
            {
                AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
        }

        // With the database connector (058) and the data importer (062) loaded into the app by the IDE's own
        // loader, the editor's toolbox offers their activities; the import activity dragged onto the canvas has its extension's
        // caption, and editing it shows the extension's view in the IDE's dialog, whose web view has the extension's
        // page; they go when the app closes. Under Mono there is no page: the test plays it (its "close" command) through the
        // browser's message bus.
        [Fact]
        public void TheToolboxOffersTheExtensionsActivitiesAndEditingOneShowsItsExtensionsView()
        {
            var failure = DeploymentTests.RunWithAppSettings(EditAnExtensionsActivity, ("ProService", TestApps.ProService));
            Assert.True(failure == null, failure);
        }

        private static void EditAnExtensionsActivity()
        {
            try
            {
                using var app = TestApps.Create("Flows", "Sales");
                var browsers = ExtensionModelWriteTests.RecordBrowsers();
                // The file systems' plug-ins, made as the opener's synchronisation makes them: the extensions' one unloads them
                // when the app closes.
                app.Container.Resolve<Main.FileSystems.IFileSystemPluginRegistry>().Plugins.ToList();
                ExtensionModelWriteTests.LoadExtension(app, "058_ZenranixDatabaseConnectorExtensi", "Zenranix.DatabaseConnector.Extension.dll");
                ExtensionModelWriteTests.LoadExtension(app, "062_ZenranixDataImporterImplementati", "Zenranix.DataImporter.Implementations.dll");
                var module = app.Project.GetModules(ModuleTypeFilter.Source).Single();
                var microflow = Add(module, new Microflow(module, "ImportOrders"));
                var editor = OpenEditor(app, microflow);

                var integration = editor.GetTools().Single().Categories.Single(c => c.Caption.LocalizedValue == "Integration activities").Tools.ToList();
                Assert.Contains(integration, tool => tool.Caption.LocalizedValue == "Query external database");
                var import = integration.Single(tool => tool.Caption.LocalizedValue == "Import data from file");

                // Dragged from the toolbox and dropped at (400, 400).
                var dragDrop = Get(editor, "microflowEditorDragDropHandler");
                var dragged = import.CreateObject();
                dragDrop.GetType().GetMethod("OnDrag").Invoke(dragDrop, new object[] { new Point(400, 400), dragged });
                dragDrop.GetType().GetMethod("OnDrop").Invoke(dragDrop, new object[] { 400, 400, dragged });
                var activity = microflow.GetAll<ActionActivity>().Single();
                Assert.Equal("ImportExcelDataAction", activity.Action.GetType().Name);
                Assert.Equal("Import data from file", activity.Caption);

                // A double click edits it: the extension's properties dialog, until its page closes it.
                var editing = System.Threading.Tasks.Task.Run(activity.OnDoubleClick);
                var browser = ExtensionModelWriteTests.ShownBrowser(browsers, editing);
                Assert.StartsWith("file://", browser.Address);
                Assert.Contains("/web/", browser.Address);
                Assert.Contains("custom-activity", browser.Address);
                Assert.Equal("Properties of Data Importer Mapping", ((Eto.Forms.Dialog)browser.Widget.Parent.Parent).Title);
                browser.MessageBus.PostMessage("CloseActivityWindow", "{ \"command\": { \"code\": \"CloseActivityWindow\", \"message\": \"\" } }");
                Assert.True(editing.Wait(20000));

                // The app closes: its extensions are unloaded, and their activities leave the toolbox.
                var closed = app.Project;
                app.ProjectManager.Project = null;
                app.ProjectManager.RaiseProjectClosed(closed, false);
                Assert.DoesNotContain(ActionActivity.GetTools(microflow).SelectMany(c => c.Tools), tool => tool.Caption.LocalizedValue == "Import data from file");
            }
            catch (Exception e)
            {
                AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
        }
    }
}
