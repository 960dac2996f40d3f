/*
 * Exercises the modeler's UI framework in isolation: translated strings, the general selector,
 * tree check boxes, a data-bound container, the process runner with its progress dialog, a skipped
 * spec dialog, table and grid columns, colour themes, a radio button and the data-type picker.
 * Several tests share process-wide state: the Eto application (made once on the current platform,
 * or on WPF if there is none), the target culture, the colour theme and the NLog configuration.
 * Tests that change that state put it back in finally blocks or on dispose. ProgressFormHeld is
 * also used by VersionControlTests to order the runner's form display after a given log line, so
 * it must exist before the runner runs.
 */
using System.Globalization;
using System.Linq;
using Xunit;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.GeneralSelector;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Tests
{
    public class UIFrameworkTests
    {
        [Fact]
        public void WithThePoCatalogueOfALanguageATextIsTranslatedAndAnUntranslatedTextStaysAsWritten()
        {
            // The target culture is process-wide, so the finally block restores en-US even when an
            // assertion fails, leaving English texts for the other tests.
            try
            {
                Localizations.SetTargetCulture(CultureInfo.GetCultureInfo("nl-NL"));

                Assert.Equal("nl-NL", Localizations.CurrentUICulture.Name);
                // A LocalizableString carries both halves: the catalogue's translation and the
                // text as written.
                LocalizableString cancel = "Cancel".I18n();
                Assert.Equal("Annuleren", cancel.LocalizedValue);
                Assert.Equal("Cancel", cancel.OriginalValue);
                Assert.Equal("Waarschuwing", DialogType.Warning.GetLocalizedCaption().LocalizedValue);
                // With count 3 the plural form is chosen, and the trailing 3 is formatted into it,
                // giving "3 bestanden".
                Assert.Equal("3 bestanden", "{0} file".I18nPlural("{0} files", 3, 3).LocalizedValue);
                // A text absent from the catalogue falls back to its original as the localized
                // value.
                Assert.Equal("Not translated", "Not translated".I18n().LocalizedValue);
                // A translated argument is formatted into the translated half, and the shorter original half is cut.
                Assert.Equal("Annuleren?", "{0}?".NotI18n().Format(cancel).LocalizedValue);
                // "Annuleren" (9 characters) exceeds 8 while "Cancel" (6) does not, yet the test
                // expects the original half to carry the ellipsis as well.
                Assert.Equal("Cancel".Ellipsify(), cancel.TruncateWithEllipsis(8).OriginalValue);
            }
            finally
            {
                Localizations.SetTargetCulture(CultureInfo.GetCultureInfo("en-US"));
            }
        }

        [Fact]
        public void TheSelectorOpensAtTheCurrentElementAndOffersItOnlyWhenItMayBeSelected()
        {
            // A module node holding one page node; the single root array is the tree the selector
            // offers.
            var module = new Node("MyModule", "MyModule", null);
            var home = new Node("Home", "Home", null);
            module.Add(home);
            var nodes = new INode<object>[] { module };

            // The selector opens at "Home", and the predicate admits only names starting with "H".
            var selector = new GeneralSelectorForm<string, object>("Select page", nodes, null, true, null, null, "Home", page => page.StartsWith("H"));
            // Opening at an element expands the path to it, so the page's node starts expanded.
            Assert.True(home.InitiallyExpanded);
            Assert.Equal("Home", selector.SelectedElement.ValueOrDefault());
            // With the fourth argument true the only button is "None"; the second selector passes
            // false and gets no buttons.
            Assert.Equal(new[] { "None" }, selector.GetButtons(null).Select(button => button.Name.OriginalValue));

            // "MyModule" fails the predicate, so nothing is selected even though the selector
            // opens there.
            var onAModule = new GeneralSelectorForm<string, object>("Select page", nodes, null, false, null, null, "MyModule", page => page.StartsWith("H"));
            Assert.False(onAModule.SelectedElement.HasValue);
            Assert.Empty(onAModule.GetButtons(null));
        }

        [Fact]
        public void AParentsBoxIsTickedWhenAllTheChildrenItGetsAtOnceAreTicked()
        {
            var parent = new CheckboxIconTextTreeItemViewModel();
            // Both children are added in one AddRange call, and the parent's Checked is derived
            // from them rather than set.
            parent.AllChildren.AddRange(new[] { new CheckboxIconTextTreeItemViewModel { Checked = true }, new CheckboxIconTextTreeItemViewModel { Checked = true } });

            Assert.True(parent.Checked);
        }

        [Fact]
        public void TheControlsOfABoundListFollowItsItemsWhenOneMovesSeveralPlaces()
        {
            // Attach(null) binds the Eto application to no native application object; it is made
            // only once per process.
            if (Eto.Forms.Application.Instance == null)
                new Eto.Forms.Application(Eto.Platform.Instance ?? new Eto.Wpf.Platform()).Attach(null);
            var items = new System.Collections.ObjectModel.ObservableCollection<string> { "a", "b", "c", "d" };
            var layout = new Eto.Forms.StackLayout();
            // The container makes one Panel per item in the layout through the adapter and follows
            // the collection's changes.
            var container = new Controls.Containers.Bindable.BindableContainer<Eto.Forms.Panel, string>(new Controls.Containers.Bindable.StackLayoutAdapter(layout)) { DataStore = items };

            // Move(3, 1) lifts "d" from index 3 and inserts it at 1: a,b,c,d becomes a,d,b,c.
            items.Move(3, 1);
            // Each control's DataContext is its item, so reading them in layout order shows
            // whether the controls moved.
            Assert.Equal(new[] { "a", "d", "b", "c" }, layout.Items.Select(item => (string)item.Control.DataContext).ToArray());
            // From a,d,b,c, removing "a" leaves d,b,c, and inserting it at 2 gives d,b,a,c, a move
            // across more than one place.
            items.Move(0, 2);
            Assert.Equal(new[] { "d", "b", "a", "c" }, layout.Items.Select(item => (string)item.Control.DataContext).ToArray());
        }

        [Fact]
        public void ALongStepReportsItsProgressAndStopsWhenTheUserCancelsTheProgressDialog()
        {
            if (Eto.Forms.Application.Instance == null)
                new Eto.Forms.Application(Eto.Platform.Instance ?? new Eto.Wpf.Platform()).Attach(null);
            // Builds the program's full dependency container from the loadable types of both
            // assemblies, as the application does.
            var container = Program.CreateContainer(new LoadableTypesProvider(typeof(Program).Assembly, typeof(Zenranix.Common.IUrlResolver).Assembly));
            // The simple progress setting makes the runner show a SimpleProgressForm, which the
            // step later looks up to click Cancel.
            container.Resolve<IProgressSettings>().EnableSimpleProgress = true;

            var process = container.Resolve<IProcessFactory>().Create("Import");
            var percentages = new System.Collections.Generic.List<int>();
            // Still null when the step is defined; the step reads it only while the runner runs,
            // after it has been assigned.
            ProcessRunner runner = null;
            process.AddStep("Read the file", true, progress =>
            {
                // Reports done of 4 on each pass: 1/4 gives 25 and 2/4 gives 50. The Cancel click
                // after the second report ends the loop before a third.
                for (var done = 1; !progress.IsCancellationRequested; done++)
                {
                    progress.ReportProgress(done, 4);
                    // Read right after each report, so the recorded value is the runner's
                    // percentage for that report.
                    percentages.Add(runner.ProgressPercentage);
                    if (done == 2)
                    {
                        // the user clicks Cancel in the open progress dialog
                        var dialog = Eto.Forms.Application.Instance.Windows.OfType<SimpleProgressForm>().Single();
                        dialog.Children.OfType<Eto.Forms.Button>().Single().PerformClick();
                    }
                    System.Threading.Thread.Sleep(10);
                }
                // Throwing marks the step as cancelled rather than completed once the loop has
                // stopped.
                progress.ThrowIfCancellationRequested();
            });
            // Records -1 if it runs; its absence from the expected list shows the runner never
            // started it.
            process.AddStep("Import the rows", false, progress => percentages.Add(-1));
            runner = (ProcessRunner)container.Resolve<IProcessRunnerFactory>().Create(process);

            // A cancelled process makes Run return false.
            Assert.False(runner.Run());
            Assert.Equal(new[] { 25, 50 }, percentages);
            // The step that never ran is reported Cancelled too, not left pending.
            Assert.Equal(new[] { StepState.Cancelled, StepState.Cancelled }, process.Steps.Select(step => step.State).ToArray());
        }

        // A process that ends before its progress dialog is shown (the worker's completion, which closes
        // the dialog, posted to the pool by a thread with no message loop) returns: the dialog closed before it opens does
        // not wait. The runner's own log lines order it: it shows the form only once it has closed it.
        [Fact]
        public void AProcessThatFinishesBeforeItsProgressDialogOpensReturns()
        {
            if (Eto.Forms.Application.Instance == null)
                new Eto.Forms.Application(Eto.Platform.Instance ?? new Eto.Wpf.Platform()).Attach(null);
            var container = Program.CreateContainer(new LoadableTypesProvider(typeof(Program).Assembly, typeof(Zenranix.Common.IUrlResolver).Assembly));
            container.Resolve<IProgressSettings>().EnableSimpleProgress = true;
            var process = container.Resolve<IProcessFactory>().Create("Save");
            process.AddStep("Write the file", false, progress => { });

            // Created before the runner so its NLog rules are in place: the runner's "Showing
            // progress form" log call blocks until the closing line has been logged.
            using var held = new ProgressFormHeld("Closing progress form completed");
            var runner = container.Resolve<IProcessRunnerFactory>().Create(process);
            // A baseline count, so the last assertion compares against the windows already open
            // rather than against zero.
            var openForms = Eto.Forms.Application.Instance.Windows.OfType<SimpleProgressForm>().Count();
            var run = System.Threading.Tasks.Task.Run(() =>
            {
                // Set on the task's own thread so the runner sees this bare context and not one
                // with a message loop.
                System.Threading.SynchronizationContext.SetSynchronizationContext(new System.Threading.SynchronizationContext());
                return runner.Run();
            });

            // A bounded wait, so a hang fails the test instead of blocking it.
            Assert.True(run.Wait(System.TimeSpan.FromSeconds(30)), "The run did not return after its dialog was closed.");
            Assert.True(run.Result);
            // Shows the closing line was really logged, so the run took the close-before-show
            // order under test.
            Assert.True(held.Logged);
            // The dialog closed before it was shown is not left among the application's open windows.
            Assert.Equal(openForms, Eto.Forms.Application.Instance.Windows.OfType<SimpleProgressForm>().Count());
        }

        /// <summary>
        /// Orders a process runner's (114) progress form by the runner's own log lines: its "Showing progress form" (it shows
        /// the form next) waits, up to 30 seconds, until it has logged the given line. Undone when disposed.
        /// </summary>
        internal sealed class ProgressFormHeld : System.IDisposable
        {
            /// <summary>
            /// Set by the first target when the awaited line arrives, and waited on by the second
            /// target.
            /// </summary>
            private readonly System.Threading.ManualResetEventSlim logged = new System.Threading.ManualResetEventSlim();
            /// <summary>
            /// The existing configuration is kept and extended, so Dispose can remove exactly the
            /// added rules from the same object.
            /// </summary>
            private readonly NLog.Config.LoggingConfiguration configuration = NLog.LogManager.Configuration ?? new NLog.Config.LoggingConfiguration();
            /// <summary>
            /// Kept so Dispose removes these two rules and no others.
            /// </summary>
            private readonly NLog.Config.LoggingRule[] rules;

            public ProgressFormHeld(string line)
            {
                // Two targets: NLog writes to a target under its lock, so the one that waits takes only the line it waits at.
                var logs = new NLog.Config.LoggingRule("*ProcessRunner", NLog.LogLevel.Debug, NLog.LogLevel.Debug,
                    new NLog.Targets.MethodCallTarget("line logged", (logEvent, _) => { if (logEvent.Message == line) logged.Set(); }));
                // NLog 5 ignores what no filter decides unless told otherwise: the line it waits at is taken.
                var shows = new NLog.Config.LoggingRule("*ProcessRunner", NLog.LogLevel.Debug, NLog.LogLevel.Debug,
                    new NLog.Targets.MethodCallTarget("progress form shown", (logEvent, _) => LoggedBeforeShown = logged.Wait(System.TimeSpan.FromSeconds(30))))
                    { FilterDefaultAction = NLog.Filters.FilterResult.Log };
                // Every message other than "Showing progress form" is ignored here, so the
                // 30-second wait happens only in the call that logs that line; if the wait times
                // out, LoggedBeforeShown is false.
                shows.Filters.Add(new NLog.Filters.WhenNotEqualFilter { Layout = "${message}", CompareTo = "Showing progress form", Action = NLog.Filters.FilterResult.Ignore });
                rules = new[] { logs, shows };
                foreach (var rule in rules)
                    configuration.LoggingRules.Add(rule);
                // Assigning the configuration again makes NLog apply the added rules.
                NLog.LogManager.Configuration = configuration;
                // The runner's logger may be there from an earlier run, made without these rules.
                NLog.LogManager.ReconfigExistingLoggers();
            }

            /// <summary>Whether the runner logged the line.</summary>
            public bool Logged => logged.IsSet;

            /// <summary>Whether the line came before the progress form was shown.</summary>
            public bool LoggedBeforeShown { get; private set; }

            /// <summary>
            /// Reverses the constructor in the same order: rules out, configuration reapplied,
            /// existing loggers reconfigured, then the event released.
            /// </summary>
            public void Dispose()
            {
                foreach (var rule in rules)
                    configuration.LoggingRules.Remove(rule);
                NLog.LogManager.Configuration = configuration;
                NLog.LogManager.ReconfigExistingLoggers();
                // Disposed last, after the rules that use it have been detached from every logger.
                logged.Dispose();
            }
        }

        // A spec dialog, followed as far as it runs here: IDialogManager.ShowEtoDialog builds 114's
        // UIFrameworkDialog, a DialogBase, whose Eto handler the start takes from 010 (a WPF window).
        [Fact(Skip = "114's UIFrameworkDialog (the only dialog IDialogManager.ShowEtoDialog makes) is drawn by 010's UIFrameworkDialogBaseHandler and its labels by 033's EtoLabelHandler, WPF handlers that do not load under Mono; with a plain dialog handler in their place the spec's form builds on the Eto stand-in (text box, check box, drop-down, control invoker and the per-dialog main menu off Windows) up to its first label")]
        public void ASpecDialogGivesTheTypedValuesToTheSpecOnOkAndStaysOpenWhileARequiredFieldIsEmpty()
        {
            var container = TestApps.CreateContainer();
            var spec = new CustomerFormSpec();
            // ShowEtoDialog returns only when the dialog closes, so it runs on a task while the
            // test polls the windows for it.
            var shown = System.Threading.Tasks.Task.Run(() => container.Resolve<IDialogManager>().ShowEtoDialog(spec));
            Eto.Forms.Dialog dialog = null;
            while (dialog == null)
                dialog = Eto.Forms.Application.Instance.Windows.OfType<Eto.Forms.Dialog>().SingleOrDefault();
            var ok = dialog.Children.OfType<Eto.Forms.Button>().Single(button => button.Text == "OK");

            // OK with the required name still empty shows the message and leaves the dialog open,
            // so the task stays incomplete.
            ok.PerformClick();
            Assert.Contains(dialog.Children.OfType<Eto.Forms.Label>(), label => label.Text == "Name is required.");
            Assert.False(shown.IsCompleted);

            dialog.Children.OfType<Eto.Forms.TextBox>().Single().Text = "Ada";
            dialog.Children.OfType<Eto.Forms.CheckBox>().Single().Checked = true;
            // Index 1 of the drop-down is "Gold", the value the spec should receive.
            dialog.Children.OfType<Eto.Forms.DropDown>().Single().SelectedIndex = 1;
            ok.PerformClick();

            Assert.True(shown.Result);
            Assert.Equal(("Ada", true, "Gold"), (spec.Name, spec.Active, spec.Level));
        }

        /// <summary>
        /// Its defaults ("" and "Silver") are what the dialog shows first; Get and Set bind each
        /// control to a property.
        /// </summary>
        private sealed class CustomerFormSpec : DefaultFormSpec
        {
            public string Name { get; private set; } = "";
            public bool Active { get; private set; }
            public string Level { get; private set; } = "Silver";

            public override string Title => "Customer";

            public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
            {
                grp.AddTextBox("Name", required: true).Get(() => Name).Set(value => Name = value);
                grp.AddCheckBox("Active").Get(() => Active).Set(value => Active = value);
                grp.AddComboBoxString("Level", new[] { "Silver", "Gold" }).Get(() => Level).Set(value => Level = value);
            }
        }

        [Fact]
        public void ATableRebuiltWithAWiderColumnWidensTheColumnItKeeps()
        {
            if (Eto.Forms.Application.Instance == null)
                new Eto.Forms.Application(Eto.Platform.Instance ?? new Eto.Wpf.Platform()).Attach(null);
            // UpdateControl is non-public and is called through reflection with a null first
            // argument, the layout and the previous spec.
            var update = typeof(TableSpec).GetMethod("UpdateControl", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            var layout = new Eto.Forms.StackLayout();
            var narrow = new TableSpec(0);
            narrow.AddColumn(100);
            // The first build has no previous spec, so it makes the column's control.
            update.Invoke(narrow, new object[] { null, layout, null });
            var wide = new TableSpec(0);
            wide.AddColumn(200);
            // Passing the narrow spec as the previous one lets the wide spec keep that control;
            // the test expects it widened to 200.
            update.Invoke(wide, new object[] { null, layout, narrow });

            Assert.Equal(200, layout.Items.Single().Control.Size.Width);
        }

        [Fact]
        public void SwitchingTheColourThemeChangesTheColoursTheSchemeGivesTheStyles()
        {
            try
            {
                // The colours can be registered only once per process, so a second registration
                // throws and is ignored.
                ColorScheme.Init();
            }
            catch (System.InvalidOperationException)
            {
                // the theme colours were registered already
            }
            // The theme is process-wide, so it is saved here and restored in finally.
            var themeBefore = ThemeManager.CurrentTheme;
            try
            {
                ThemeManager.Init(Theme.Light);
                // The same Background.Default entry resolves to a different colour after the theme
                // is switched.
                Eto.Drawing.Color light = ColorScheme.Background.Default;
                ThemeManager.Init(Theme.Dark);
                Eto.Drawing.Color dark = ColorScheme.Background.Default;

                // With Dark as the current theme, Light is reported as the alternative.
                Assert.Equal(Theme.Light, ThemeManager.AlternativeTheme);
                Assert.NotEqual(light, dark);
                // The light background must be brighter than the dark one in HSB brightness.
                Assert.True(light.ToHSB().B > dark.ToHSB().B);
            }
            finally
            {
                ThemeManager.Init(themeBefore);
            }
        }

        [Fact]
        public void AGridCellWrittenTwiceMoreByItsOwnSetterWhileBeingWrittenKeepsTheFirstValue()
        {
            var row = new string[1];
            // The column's constructor is non-public, so Activator builds it with no first
            // argument, header "Name", width 100 and a getter reading r[0].
            var column = (Controls.Grids.Columns.TextBoxEtoGridColumn<string[]>)System.Activator.CreateInstance(typeof(Controls.Grids.Columns.TextBoxEtoGridColumn<string[]>),
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null,
                new object[] { null, (LocalizableString)"Name", 100, (System.Func<string[], string>)(r => r[0]) }, null);
            Controls.Grids.Columns.IEtoGridColumn cell = column;
            // The setter writes first, and for "a" writes "b" and then "c" through the same column
            // while the outer write is still running.
            column.Set((r, value) =>
            {
                r[0] = value;
                if (value == "a")
                {
                    cell.SetValue(r, "b");
                    cell.SetValue(r, "c");
                }
            });

            cell.SetValue(row, "a");

            // Had the nested writes landed, the cell would hold "c"; the column keeps the first
            // value.
            Assert.Equal("a", row[0]);
        }

        [Fact]
        public void ALegacyRadioButtonWithOneIconKeepsItWhileHoveredAndAfter()
        {
            if (Eto.Forms.Application.Instance == null)
                new Eto.Forms.Application(Eto.Platform.Instance ?? new Eto.Wpf.Platform()).Attach(null);
            var icon = new Eto.Drawing.Bitmap(1, 1, Eto.Drawing.PixelFormat.Format32bppRgba);
            // One 1×1 bitmap is the button's only icon; hovering must not replace it.
            var button = new Controls.RadioButtons.ViewModels.RadioButtonViewModel(icon, (LocalizableString?)"Grid", null, false, null);

            // Mouse events are raised with null sender and arguments, as the handlers accept them.
            button.OnMouseEnter(null, null);
            Assert.Same(icon, button.Icon);
            button.OnMouseLeave(null, null);
            Assert.Same(icon, button.Icon);
        }

        [Fact]
        public void ADataTypePickerOpenedOnAPlainIntegerWhereRangesAreAllowedGivesThePlainInteger()
        {
            if (Eto.Forms.Application.Instance == null)
                new Eto.Forms.Application(Eto.Platform.Instance ?? new Eto.Wpf.Platform()).Attach(null);
            var picker = new Common.DataTypes.DataTypeEtoControl();

            // The allowed kinds include IntegerRange, yet a plain Integer must come back as
            // Integer rather than as a range.
            picker.Init(null, Common.DataType.Integer, new[] { Common.DataTypeKind.Integer, Common.DataTypeKind.IntegerRange, Common.DataTypeKind.String });
            Assert.Equal(Common.DataType.Integer, picker.GetDataType());
            picker.SetDataType(Common.DataType.String);
            // Switching away to String and back must again yield a plain Integer.
            picker.SetDataType(Common.DataType.Integer);
            Assert.Equal(Common.DataType.Integer, picker.GetDataType());
        }
    }
}
