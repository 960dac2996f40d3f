/*
 * Test dialog that starts simulated timed processes, each shown as its own progress bar, and also
 * turns on the main window's progress indicator. The duration stepper is two-way bound to the view
 * model. Start process reads that duration, adds a bar, starts a ProgressBarTask, and then rolls a
 * new random duration for the next run. Each task ticks once a second on a timer and raises
 * Progressed with a percentage, which the dialog passes to the UI thread to move the bar.
 */
using System;
using System.Timers;
using Timer = System.Timers.Timer;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Dialogs;
using Zenranix.Modeler.Core.Gui;

namespace Zenranix.Modeler.Core.View;

internal class ProgressBarTestDialog : DialogBase
{
    private const int MARGIN = 8;
    private readonly IMainWindowManager mainWindowManager;
    private readonly Random durationRandomizer;

    private GroupBox progressBarsGroupBox;
    private StackLayout progressBarsLayout;

    public override bool CanBeOwner => true;

    public override bool SendAnalyticsEventOnOpen => false;

    public ProgressBarTestDialog(IMainWindowManager mainWindowManager)
    {
        this.mainWindowManager = mainWindowManager;
        Title = "Progress Bar Test";
        Style = "WindowDefaultStyle";
        Resizable = true;
        AutoSize = true;
        // The seed is the millisecond part of the current time, a value from 0 to 999.
        durationRandomizer = new Random(DateTime.Now.Millisecond);
        DataContext = new ProgressBarTestViewModel(GetDuration());
        Content = CreateContent();
    }

    private ProgressBarTestViewModel ViewModel => (ProgressBarTestViewModel)DataContext;

    private int GetDuration()
    {
        // Next(20) yields 0 to 19, so durations run from 1 to 20 ticks of one second, the same
        // range as the stepper.
        return durationRandomizer.Next(20) + 1;
    }

    private Control CreateContent()
    {
        var layout = new StackLayout
        {
            Padding = new Padding(MARGIN),
            Spacing = MARGIN,
            HorizontalContentAlignment = HorizontalAlignment.Stretch,
            Width = 400
        };

        layout.Items.Add(CreateSettingsSection());
        layout.Items.Add(CreateProgressBarsSection());

        layout.Items.Add(new StackLayoutItem(new Button { Text = "Close", Command = new Command((_, _) => Close()) }, HorizontalAlignment.Right));

        return layout;
    }

    private Control CreateSettingsSection()
    {
        var layout = new TableLayout(2, 2)
        {
            Spacing = new Size(MARGIN, MARGIN)
        };

        layout.Add(new Label { Text = "Duration" }, 0, 0);
        var durationInput = new NumericStepper { MinValue = 1, MaxValue = 20 };
        durationInput.ValueBinding.BindDataContext(nameof(ProgressBarTestViewModel.Duration), DualBindingMode.TwoWay);
        layout.Add(durationInput, 1, 0);

        var processStarter = new StackLayout { Orientation = Orientation.Horizontal };
        processStarter.Items.Add(new StackLayoutItem(new Label(), true));
        processStarter.Items.Add(new Button { Text = "Start process", Command = new Command((_, _) => StartTask()) });
        layout.Add(processStarter, 1, 1);

        return new GroupBox { Text = "Process settings", Content = layout, Padding = new Padding(MARGIN) };
    }

    private Control CreateProgressBarsSection()
    {
        progressBarsGroupBox = new GroupBox { Text = "Running processes", Padding = new Padding(MARGIN), Content = new Label { Text = "(No running processes)" } };
        return progressBarsGroupBox;
    }

    private void StartTask()
    {
        // On the first start the placeholder label is replaced by a layout for bars; later starts
        // reuse that layout, so bars stack up.
        if (progressBarsLayout == null)
        {
            progressBarsLayout = new StackLayout
            {
                Padding = new Padding(MARGIN),
                Spacing = MARGIN,
                HorizontalContentAlignment = HorizontalAlignment.Stretch
            };
            progressBarsGroupBox.Content = progressBarsLayout;
        }

        var progressBar = new Controls.Progress.ProgressBar { MinValue = 0, MaxValue = 100, Height = 12 };
        progressBarsLayout.Items.Add(progressBar);

        // Duration is a double because of the stepper binding and is truncated here to whole
        // ticks.
        var task = ProgressBarTask.Start((int)ViewModel.Duration, mainWindowManager);
        // System.Timers.Timer raises Elapsed on a worker thread, so the bar update is sent through
        // Application.Instance.Invoke.
        task.Progressed += percentage => Application.Instance.Invoke(() => progressBar.Value = percentage);

        // The new duration reaches the stepper through the binding, ready for the next process.
        ViewModel.Duration = GetDuration();
    }

    /// <summary>
    /// Counts one-second ticks up to total and reports each step as a percentage; on the last tick
    /// it stops its timer and hides the main window progress.
    /// </summary>
    private class ProgressBarTask
    {
        private readonly int total;
        private readonly IMainWindowManager mainWindowManager;
        private readonly Timer progressTimer;
        private int current;

        public event Action<int> Progressed;

        public static ProgressBarTask Start(int total, IMainWindowManager mainWindowManager)
        {
            return new ProgressBarTask(total, mainWindowManager);
        }

        private ProgressBarTask(int total, IMainWindowManager mainWindowManager)
        {
            this.total = total;
            this.mainWindowManager = mainWindowManager;

            progressTimer = new Timer(1000);
            progressTimer.Elapsed += OnProgressTimerElapsed;
            progressTimer.Start();

            mainWindowManager.ShowProgress();
        }

        private void OnProgressTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // With total 4 the ticks give current 1 to 4 and percentages 25, 50, 75 and 100. The
            // fourth tick first stops the timer and hides the progress, then still reports 100.
            current++;
            if (current == total)
            {
                progressTimer.Elapsed -= OnProgressTimerElapsed;
                progressTimer.Stop();
                mainWindowManager.HideProgress();
            }

            Progressed?.Invoke((int)(((double)current / total) * 100));
        }
    }
}
