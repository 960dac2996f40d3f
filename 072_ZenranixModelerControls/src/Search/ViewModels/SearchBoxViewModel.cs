/*
 * Holds search box text and throttles its change notifications. Assigning Text stores the value at
 * once but restarts a timer, and Text and HasText are announced only when that timer elapses.
 * SetText and ClearText bypass the delay, cancel any pending announcement, notify immediately and
 * move CaretIndex to the end of the text.
 */
using System;
using System.Timers;
using Timer = System.Timers.Timer;
using Zenranix.Common;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Search.ViewModels;

public class SearchBoxViewModel : ViewModel
{
    private readonly Timer searchDelayTimer;

    private bool             hasText;
    private string?          text;
    private LocalizableString placeholderText;
    private int              caretIndex;
    private string? initialSearchText;

    public SearchBoxViewModel()
        : this(ThrottlingTimeout.Default)
    { }

    public SearchBoxViewModel(ThrottlingTimeout throttlingTimeout)
    {
        this.AutomationId = "SearchBox";
        // The timeout value is used as the timer interval in milliseconds.
        searchDelayTimer  = new Timer((int)throttlingTimeout);
        searchDelayTimer.Elapsed += OnSearchDelayTimerElapsed;
    }

    public bool HasText
    {
        get => hasText;
        private set => SetField(ref hasText, value);
    }

    public string? Text
    {
        get => text;
        // Rapid changes keep restarting the delay, so listeners hear only the last value after a
        // quiet period.
        set => ChangeTextAndResetTimer(value);
    }

    public LocalizableString PlaceholderText
    {
        get => placeholderText;
        set => SetField(ref placeholderText, value);
    }

    public string? InitialSearchText
    {
        get => initialSearchText;
        set => SetField(ref initialSearchText, value);
    }

    public int CaretIndex
    {
        get => caretIndex;
        private set => SetField(ref caretIndex, value);
    }

    public void ClearText()
    {
         SetText(null);
    }

    public void SetText(string? value)
    {
        searchDelayTimer.Stop();

        // Clearing text that is already null does nothing; any other value, even an unchanged one,
        // raises both notifications. For example, SetText("abc") sets CaretIndex to 3.
        if (text == null && value == null)
            return;

        text    = value;
        hasText = !string.IsNullOrEmpty(value);

        OnPropertyChanged(nameof(Text));
        OnPropertyChanged(nameof(HasText));

        CaretIndex = value?.Length ?? 0;
    }

    public override TViewModel WithAutomationId<TViewModel>([CanBeNull] string? staticAutomationId)
    {
        // A null id leaves the automation id as it is and returns this instance, which must be
        // castable to TViewModel.
        return staticAutomationId == null ? (TViewModel)(object)this : base.WithAutomationId<TViewModel>(staticAutomationId);
    }

    private void ChangeTextAndResetTimer(string? value)
    {
        if (text == value)
            return;

        searchDelayTimer.Stop();

        text    = value;
        hasText = !string.IsNullOrEmpty(value);

        searchDelayTimer.Start();
    }

    /// <summary>
    /// System.Timers.Timer raises Elapsed on a thread-pool thread, so these notifications arrive
    /// off the UI thread.
    /// </summary>
    private void OnSearchDelayTimerElapsed(object? sender, EventArgs e)
    {
        searchDelayTimer.Stop();

        OnPropertyChanged(nameof(Text));
        OnPropertyChanged(nameof(HasText));
    }
}
