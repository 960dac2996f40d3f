using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Zenranix.Modeler.Utility.MessageBoxExLib;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.UIFramework.Progress;
using System.Diagnostics.CodeAnalysis;

namespace Zenranix.Modeler.Utility {
  /// <summary>
  /// Class only contains static methods, can't be instantiated.
  /// </summary>
  public static class Dialogs {
    /// <summary>
    /// Set only through Init. While it is null, every dialog runs on the caller's thread and is
    /// parented to the active form alone.
    /// </summary>
    public static Form MainForm { get; private set; }

    /// <summary>
    /// Until this is called, dialogs are not marshalled to a UI thread, and FindActiveForm can
    /// return null.
    /// </summary>
    public static void Init(Form mainForm) {
      MainForm = mainForm;
    }

    #region Information dialogs

    /// <summary>
    /// Show an informational msg box with an OK button.
    /// </summary>
    public static void Info(string text) {
      ShowDialog(DialogType.Information, text);
    }

    /// <summary>
    /// Show an informational msg box with an OK button and details that can be expanded.
    /// </summary>
    public static void Info(string text, string details) {
      // Null or empty details fall back to the plain message box, so the details form is never
      // shown with nothing to expand.
      if (string.IsNullOrEmpty(details)) {
        Info(text);
      } else {
        ShowDetailsForm(DialogType.Information, text, details);
      }
    }

    #endregion

    #region Warning dialogs
    /// <summary>
    /// Show a warning msg box with an OK button.
    /// </summary>
    public static void Warning(string text) {
      ShowDialog(DialogType.Warning, text);
    }

    /// <summary>
    /// Show a warning msg box with an OK button and details that can be expanded.
    /// </summary>
    public static void Warning(string text, string details) {
      if (string.IsNullOrEmpty(details)) {
        Warning(text);
      } else {
        ShowDetailsForm(DialogType.Warning, text, details);
      }
    }
    #endregion

    #region Error dialogs
    /// <summary>
    /// Show an error msg box with an OK button.
    /// </summary>
    public static void Error(string text) {
      ShowDialog(DialogType.Error, text);
    }
    /// <summary>
    /// Show an error msg box with an OK button and details that can be expanded.
    /// </summary>
    public static void Error(string text, string details) {
      if (string.IsNullOrEmpty(details)) {
        Error(text);
      } else {
        ShowDetailsForm(DialogType.Error, text, details);
      }
    }
    #endregion

    #region Top-level dialogs
    // These are parented to the main window rather than to whichever form is active, for messages
    // raised by background work (the debugger) that no open popup should own.

    public static void InfoTopLevel(string text) {
      ShowDialog(DialogType.Information, text, new[] { "OK" }, 0, MainForm);
    }

    public static void InfoTopLevel(string text, string details) {
      if (string.IsNullOrEmpty(details)) {
        InfoTopLevel(text);
      } else {
        ShowDetailsForm(DialogType.Information, text, details, MainForm);
      }
    }

    public static void WarningTopLevel(string text) {
      ShowDialog(DialogType.Warning, text, new[] { "OK" }, 0, MainForm);
    }

    public static void ErrorTopLevel(string text) {
      ShowDialog(DialogType.Error, text, new[] { "OK" }, 0, MainForm);
    }

    public static void ErrorTopLevel(string text, string details) {
      if (string.IsNullOrEmpty(details)) {
        ErrorTopLevel(text);
      } else {
        ShowDetailsForm(DialogType.Error, text, details, MainForm);
      }
    }

    /// <summary>
    /// Ask a yes/no question parented to the main window; Yes is the default answer.
    /// </summary>
    public static bool AskQuestionTopLevel(string question) {
      return ShowDialog(DialogType.Question, question, new[] { "&Yes", "&No" }, 0, MainForm) == 0;
    }
    #endregion

    #region Question dialogs
    /// <summary>
    /// Ask a yes/no question.
    /// </summary>
    public static bool AskQuestion(string question) {
      return AskDialog(DialogType.Question, question);
    }
    /// <summary>
    /// Ask a question with a number of predefined answers, and a default answer.
    /// </summary>
    public static TEnum AskQuestion<TEnum>(string question, TEnum defaultButton) {
      return Ask(DialogType.Information, question, defaultButton);
    }

    /// <summary>
    /// Ask a warning with a number of predefined answers, and a default answer.
    /// </summary>
    public static TEnum AskWarning<TEnum>(string question, TEnum defaultButton) {
      return Ask(DialogType.Warning, question, defaultButton);
    }
    /// <summary>
    /// Ask an error message with a number of predefined answers, and a default answer.
    /// </summary>
    public static TEnum AskError<TEnum>(string question, TEnum defaultButton) {
      return Ask(DialogType.Error, question, defaultButton);
    }
    /// <summary>
    /// TEnum must be an enum type. Buttons follow the order of EnumUtil.GetValues, and the chosen
    /// index is mapped back through the same list, so each caption and its value stay matched by
    /// position.
    /// </summary>
    private static TEnum Ask<TEnum>(DialogType type, string question, TEnum defaultButton) {
      Validate.Argument(typeof(Enum).IsAssignableFrom(typeof(TEnum)), "TEnum is not an enumeration");

      var options = EnumUtil.GetValues<TEnum>();
      var caption = options.Select(EnumUtil.GetCaption).ToList();
      // This is -1 when defaultButton is not one of the values; then no button is marked as
      // default.
      var defaultButtonCaption = options.IndexOf(defaultButton);

      var index = ShowDialog(type, question, caption, defaultButtonCaption);

      return options[index];
    }

    /// <summary>
    /// Ask a question where the captions of buttons can be provided.
    /// </summary>
    public static string AskQuestion(string question, IList<string> buttonCaptions, string defaultButtonCaption) {
      return ShowDialog(DialogType.Question, question, buttonCaptions, defaultButtonCaption);
    }
    #endregion

    #region Info dialogs
    /// <summary>
    /// Ask an information message with a number of predefined answers, and a default answer.
    /// </summary>
    public static TEnum AskInfo<TEnum>(string question, TEnum defaultButton) {
      return Ask(DialogType.Information, question, defaultButton);
    }

    /// <summary>
    /// Ask an information question with Yes / No option.
    /// Returns whether yes is selected.
    /// </summary>
    public static bool AskInfo(string question) {
      return AskDialog(DialogType.Information, question);
    }

    /// <summary>
    /// Ask an information message with arbitrary captions and a default caption.
    /// </summary>
    public static string AskInfo(string question, IList<string> buttonCaptions, string defaultButtonCaption) {
      return ShowDialog(DialogType.Information, question, buttonCaptions, defaultButtonCaption);
    }

    #endregion

    #region Warning dialogs
    /// <summary>
    /// Ask a warning question with Yes / No option.
    /// Returns whether yes is selected.
    /// </summary>
    public static bool AskWarning(string question) {
      return AskDialog(DialogType.Warning, question);
    }

    /// <summary>
    /// Ask a warning message with arbitrary captions and a default caption.
    /// </summary>
    public static string AskWarning(string question, IList<string> buttonCaptions, string defaultButtonCaption) {
      return ShowDialog(DialogType.Warning, question, buttonCaptions, defaultButtonCaption);
    }

    #endregion

    #region Other confirmations
    /// <summary>
    /// Ask a confirmation with OK | Cancel option.
    /// Returns whether OK is selected.
    /// </summary>
    public static bool AskConfirmation(string message) {
      return AskDialog(DialogType.Question, message, "OK", "Cancel");
    }

    #endregion

    #region General implementations
    /// <summary>
    /// Show a msg box with one OK button. Details are hidden by default and can be shown if preferred.
    /// </summary>
    /// <param name="type">Type of msg box</param>
    /// <param name="message">Message that is always shown</param>
    /// <param name="details">Details, only shown if preferred</param>
    private static void ShowDetailsForm(DialogType type, string message, string details, Form owner = null) {
      // Every DialogType value has a case here; a value without one would leave an empty title and
      // a null icon.
      var title = "";
      Icon icon = null;
      switch (type) {
        case DialogType.Information:
          title = "Information";
          icon = SystemIcons.Information;
          break;
        case DialogType.Warning:
          title = "Warning";
          icon = SystemIcons.Warning;
          break;
        case DialogType.Error:
          title = "Error";
          icon = SystemIcons.Error;
          break;
        case DialogType.Question:
          title = "Question";
          icon = SystemIcons.Question;
          break;
      }

      // Wrapped in an action so it can run on MainForm's thread. Invoke is synchronous, so the
      // call returns only after the details form is closed.
      var action = new Action(() => {
        using (var detailsForm = new DetailsForm(title, message, details, icon)) {
          detailsForm.ShowDialog(owner ?? FindActiveForm());
        }
      });


      if (MainForm != null) {
        MainForm.Invoke(action);
      }
      else {
        action();
      }
    }

    /// <summary>
    /// Show a messagebox with a message and an OK button.
    /// </summary>
    private static void ShowDialog(DialogType type, string message) {
      ShowDialog(type, message, new[] { "OK" }, "OK");
    }

    /// <summary>
    /// Yes/No question.
    /// </summary>
    private static bool AskDialog(DialogType type, string message) {
      // Questions default to Yes; information and warning dialogs default to No, so pressing Enter
      // there does not confirm. The answer is compared by caption, and the '&' mnemonic is part of
      // that string.
      return ShowDialog(type, message, new[] { "&Yes", "&No" }, type == DialogType.Question ? "&Yes" : "&No") == "&Yes";
    }

    private static bool AskDialog(DialogType type, string message, string yesButton, string noButton) {
      // Uses the same default rule as the Yes/No overload, with caller-supplied captions.
      return ShowDialog(type, message, new[] { yesButton, noButton }, type == DialogType.Question ? yesButton : noButton) == yesButton;
    }

    /// <summary>
    /// Show a messagebox with different captions and a default button, expecting the result.
    /// </summary>
    /// <returns>Returns the caption of the expected result.</returns>
    private static string ShowDialog(DialogType type, string message, IList<string> buttons, string defaultButton) {
      // Converts the default caption to an index and the answer index back to a caption. A default
      // caption that is not in the list gives -1, so no button is marked as default.
      return buttons.ElementAt(ShowDialog(type, message, buttons, buttons.IndexOf(defaultButton)));
    }

    /// <summary>
    /// Show a dialog with defined buttons and icon
    /// </summary>
    /// <returns>Returns the integer index of the expected result.</returns>
    private static int ShowDialog(DialogType type, string message, IList<string> buttons, int defaultButtonIndex, Form owner = null) {
      var msgBox = new MessageBoxEx {
        Name = "DialogUtil",
        Text = message,
        AllowSaveResponse = false,
      };

      switch (type) {
        case DialogType.Information:
          msgBox.Caption = "Information";
          msgBox.Icon = MessageBoxExIcon.Information;
          break;
        case DialogType.Warning:
          msgBox.Caption = "Warning";
          msgBox.Icon = MessageBoxExIcon.Warning;
          break;
        case DialogType.Error:
          msgBox.Caption = "Error";
          msgBox.Icon = MessageBoxExIcon.Error;
          break;
        case DialogType.Question:
          msgBox.Caption = "Question";
          msgBox.Icon = MessageBoxExIcon.Question;
          break;
      }

      // Each button's Value is its position as a string; the string returned by Show is parsed
      // back to that position.
      for (var i = 0; i < buttons.Count(); i++) {
        var caption = buttons[i];
        var button = new MessageBoxExButton {
          Text = caption,
          Value = i.ToString(),
        };
        if (i == defaultButtonIndex) {
          button.IsDefault = true;
        }

        // Only a caption of exactly "Cancel" becomes the cancel button, so "&Cancel" or a
        // translated caption does not react to Escape.
        button.IsCancelButton = caption == "Cancel";

        msgBox.AddButton(button);
      }

      // Invoke and the direct call both run synchronously, so result is assigned before it is
      // returned.
      int result = -1;
      var action = new Action(() => {
        result = int.Parse(msgBox.Show(owner ?? FindActiveForm()));
      });

      if (MainForm != null) {
        MainForm.Invoke(action);
      }
      else {
        action();
      }
      return result;
    }
    #endregion

    #region Ancillary dialogs

    internal static Form FindActiveForm() {
      // When no form of this application is active, MainForm is used, which is null until Init has
      // been called.
      return Form.ActiveForm ?? MainForm;
    }

    /// <summary>
    /// Shows a form in the UI thread.
    /// </summary>
    public static DialogResult ShowDialogOnActiveForm(this Form dialog) {
      // Requires an active form or an earlier Init, because parent is dereferenced. The dialog
      // runs on parent's thread and the call blocks until the dialog closes.
      var parent = FindActiveForm();
      var result = DialogResult.No;
      parent.Invoke(() => {
        result = dialog.ShowDialog(parent);
      });
      return result;
    }

    /// <summary>
    /// Displays the progress bar while processing the action.
    /// </summary>
    public static void ProgressDo(string message, [InstantHandle]Action action) {
      ProgressUtil.Do(message, action);
    }

    /// <summary>
    /// Displays the progress bar while processing the action, and returns the result of the action.
    /// </summary>
    public static TResult ProgressDo<TResult>(string message, Func<TResult> action) {
      return ProgressUtil.Do(message, action);
    }

    /// <summary>
    /// Shows a process that may report its progress and/you can be cancelled.
    /// </summary>
    /// <returns>Return true if finished or false if cancelled.</returns>
    public static bool ProgressDo(bool reportsProgress, bool supportsCancellation, Action<IProgressInfo> action) {
      return ProgressUtil.Do(reportsProgress, supportsCancellation, action);
    }
    #endregion

    #region File dialogs
    /// <summary>
    /// Ask for an output file
    /// </summary>
    public static string SaveFile(string title, string filter, string initialFileName) {
      // initialFileName is split into a starting directory and a file name. The result is null
      // when the user cancels.
      using (var dialog = new SaveFileDialog()) {
        dialog.Title = title;
        dialog.Filter = filter;
        if (!string.IsNullOrEmpty(initialFileName)) {
          dialog.InitialDirectory = Path.GetDirectoryName(initialFileName);
          dialog.FileName = Path.GetFileName(initialFileName);

        }
        // Leaves the process's current directory unchanged after the user browses.
        dialog.RestoreDirectory = true;
        dialog.OverwritePrompt = true;

        var result = DialogResult.Cancel;
        var action = new Action(() => {
          result = dialog.ShowDialog();
        });
        if (MainForm != null) {
          MainForm.Invoke(action);
        }
        else {
          action();
        }

        return result == DialogResult.OK ? dialog.FileName : null;
      }
    }

    /// <summary>
    /// Ask for an input file
    /// </summary>
    public static string OpenFile(string title, string filter, string initialFileName = null) {
      // Shown directly on the calling thread, without marshalling to MainForm, so the caller's
      // thread must be able to show a modal dialog.
      using (var dialog = new OpenFileDialog()) {
        dialog.Title = title;
        dialog.Filter = filter;
        if (!string.IsNullOrEmpty(initialFileName)) {
          dialog.InitialDirectory = Path.GetDirectoryName(initialFileName);
          dialog.FileName = Path.GetFileName(initialFileName);
        }
        dialog.RestoreDirectory = true;

        return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
      }
    }
    #endregion

    /// <summary>
    /// Both ShowDetailsForm and ShowDialog switch on these values to pick a caption and icon, so a
    /// new value needs a case in each.
    /// </summary>
    private enum DialogType {
      Information,
      Warning,
      Error,
      Question
    }
  }
}
