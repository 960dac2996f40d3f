/*
 * Implements IDialogs by forwarding to the static Dialogs helpers. Before the call it folds
 * optional details into the message text through WithDetails and turns caption lists into plain
 * strings through Captions. Messages with a link go through ShowWithLink, which shows the box
 * once. Questions with a link go through AskWithLink, which shows the box again until a real
 * answer is picked. The only instance state is the process runner used to open link addresses. The
 * multi-file and folder pickers build WinForms dialogs directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Processes;

namespace Zenranix.Modeler.UIFramework
{
	/// <summary>
	/// The message, question and file dialogs of <see cref="IDialogs"/>, shown through the shared
	/// Dialogs helpers (owner choice and marshalling to the main form stay there). Texts are shown
	/// in their localized form. A link becomes an extra button that opens its address in the
	/// browser; a question asked with a link is asked again after the link was opened, so the
	/// answer is always one of the question's own buttons.
	/// </summary>
	[Service]
	public class DialogsAdapter : IDialogs
	{
		/// <summary>
		/// A plain literal, not localized. The helpers return the caption of the clicked button, so
		/// the code treats a returned answer as the link button only when it equals the link text
		/// rather than this caption.
		/// </summary>
		private const string OK_CAPTION = "OK";

		/// <summary>
		/// Used only to open a link's AbsoluteUri after the user clicks the link button.
		/// </summary>
		private readonly IProcessRunner processRunner;

		public DialogsAdapter(IProcessRunner processRunner)
		{
			this.processRunner = processRunner;
		}

		#region Information

		public void Info(LocalizableString text) => Dialogs.Info(text);

		public void Info(LocalizableString text, LocalizableString details) => Dialogs.Info(text, details);

		/// <summary>
		/// A null exception gives null details; otherwise the details are the exception's ToString
		/// text, which includes its type, message and stack trace.
		/// </summary>
		public void Info(LocalizableString text, Exception exception) => Dialogs.Info(text, exception?.ToString());

		/// <summary>
		/// Goes through AskInfo instead of Info because a button list is needed to add the link
		/// button; the answer only matters when it is the link.
		/// </summary>
		public void Info(LocalizableString text, LocalizableString linkText, Uri linkUrl) =>
			ShowWithLink(Dialogs.AskInfo, text, linkText, linkUrl);

		public void Info(LocalizableString text, LocalizableString details, LocalizableString linkText, Uri linkUrl) =>
			ShowWithLink(Dialogs.AskInfo, WithDetails(text, details), linkText, linkUrl);

		public void Info(LocalizableString text, LocalizableString linkText, Action linkAction)
		{
			// Always offers the two buttons, OK and the link text, and shows the box once. The
			// action runs only when the returned caption equals the link text; OK or any other
			// answer does nothing.
			if (Dialogs.AskInfo(text, new[] { OK_CAPTION, (string)linkText }, OK_CAPTION) == linkText)
			{
				linkAction();
			}
		}

		/// <summary>
		/// Not shown (and accepted) once the user chose not to see it again.
		/// </summary>
		public bool InfoDontShowAgain(LocalizableString text, LocalizableString linkText, Uri linkUrl, Pointer<bool> shouldShowAgainPointer,
			LocalizableString okButtonText, LocalizableString cancelButtonText)
		{
			// A null pointer means the box is always shown. The pointer is only read here, never
			// written, so storing the user's choice is up to the caller.
			if (shouldShowAgainPointer != null && !shouldShowAgainPointer.Get())
			{
				return true;
			}

			var captions = new List<LocalizableString> { okButtonText, cancelButtonText };
			// True only when the returned caption equals the OK text. Clicking the link opens it
			// and asks again through AskWithLink, so the link never ends the dialog.
			return AskWithLink(Dialogs.AskInfo, text, linkText, linkUrl, captions, okButtonText) == okButtonText;
		}

		/// <summary>
		/// The shared helpers already show every dialog over the application's active form.
		/// </summary>
		public void InfoTopLevel(LocalizableString text) => Info(text);

		public void InfoTopLevel(LocalizableString text, LocalizableString details) => Info(text, details);

		#endregion

		#region Warnings

		public void Warning(LocalizableString text) => Dialogs.Warning(text);

		public void Warning(LocalizableString text, LocalizableString details) => Dialogs.Warning(text, details);

		/// <summary>
		/// Details are joined below the text, then the box gets an OK button plus the link button
		/// when both link text and address are present.
		/// </summary>
		public void Warning(LocalizableString text, LocalizableString details, LocalizableString linkText, Uri linkUrl) =>
			ShowWithLink(Dialogs.AskWarning, WithDetails(text, details), linkText, linkUrl);

		public void WarningTopLevel(LocalizableString text) => Warning(text);

		#endregion

		#region Errors

		public void Error(LocalizableString text) => Dialogs.Error(text);

		public void Error(LocalizableString text, Exception exception) => Dialogs.Error(text, exception?.ToString());

		public void Error(LocalizableString text, LocalizableString details) => Dialogs.Error(text, details);

		/// <summary>
		/// Shown through Dialogs.AskWarning with a button list, the same path the warning with a
		/// link takes.
		/// </summary>
		public void Error(LocalizableString text, LocalizableString details, LocalizableString linkText, Uri linkUrl) =>
			ShowWithLink(Dialogs.AskWarning, WithDetails(text, details), linkText, linkUrl);

		public void Error(LocalizableString text, LocalizableString details, LocalizableString linkText, Action linkAction)
		{
			// With no action or empty link text there is nothing to offer, so this falls back to
			// the plain error box with details.
			if (linkAction == null || linkText.IsEmpty)
			{
				Dialogs.Error(text, details);
				return;
			}

			// Details are merged into the text first, because this helper takes a single message
			// string.
			var answer = Dialogs.AskWarning(WithDetails(text, details), new[] { OK_CAPTION, (string)linkText }, OK_CAPTION);
			if (answer == linkText)
			{
				linkAction();
			}
		}

		/// <summary>
		/// The check box is not offered by these message boxes: its value stays as it was.
		/// </summary>
		public string Error(LocalizableString text, IList<LocalizableString> buttonCaptions, LocalizableString defaultButtonCaption,
			LocalizableString checkboxText, Pointer<bool> checkboxPointer, LocalizableString linkText, Uri linkUrl) =>
			AskWithLink(Dialogs.AskWarning, text, linkText, linkUrl, buttonCaptions, defaultButtonCaption);

		/// <summary>
		/// A result that did not fail shows nothing; a failed one shows its message with the
		/// exception text as details.
		/// </summary>
		public void Error(Result result)
		{
			if (result.Failed)
			{
				Error(result.ErrorMessage, result.Exception);
			}
		}

		public void ErrorTopLevel(LocalizableString text, LocalizableString details) => Error(text, details);

		#endregion

		#region Questions

		public bool AskQuestion(LocalizableString question) => Dialogs.AskQuestion(question);

		public TEnum AskQuestion<TEnum>(LocalizableString question, TEnum defaultButton) where TEnum : Enum =>
			Dialogs.AskQuestion(question, defaultButton);

		public TEnum AskQuestion<TEnum>(LocalizableString question, LocalizableString details, TEnum defaultButton) where TEnum : Enum =>
			Dialogs.AskQuestion(WithDetails(question, details), defaultButton);

		public string AskQuestion(LocalizableString question, IList<LocalizableString> buttonCaptions, LocalizableString defaultButtonCaption) =>
			Dialogs.AskQuestion(question, Captions(buttonCaptions), defaultButtonCaption);

		public string AskQuestion(LocalizableString question, LocalizableString details, IList<LocalizableString> buttonCaptions,
			LocalizableString defaultButtonCaption) =>
			Dialogs.AskQuestion(WithDetails(question, details), Captions(buttonCaptions), defaultButtonCaption);

		/// <summary>
		/// Once the user chose not to be asked again, the default answer is given without asking.
		/// </summary>
		public string AskQuestion(LocalizableString question, LocalizableString details, IList<LocalizableString> buttonCaptions,
			LocalizableString defaultButtonCaption, Pointer<bool> dontAskAgainPointer)
		{
			// A null pointer means always ask. When the pointer holds true, the default caption is
			// returned without showing a dialog, so the default has to be an acceptable answer on
			// its own.
			if (dontAskAgainPointer != null && dontAskAgainPointer.Get())
			{
				return defaultButtonCaption;
			}

			return AskQuestion(question, details, buttonCaptions, defaultButtonCaption);
		}

		#endregion

		#region Ask Infos

		public bool AskInfo(LocalizableString question) => Dialogs.AskInfo(question);

		public TEnum AskInfo<TEnum>(LocalizableString question, TEnum defaultButton) where TEnum : Enum =>
			Dialogs.AskInfo(question, defaultButton);

		public string AskInfo(LocalizableString question, IList<LocalizableString> buttonCaptions, LocalizableString defaultButtonCaption) =>
			Dialogs.AskInfo(question, Captions(buttonCaptions), defaultButtonCaption);

		public string AskInfo(LocalizableString question, LocalizableString linkText, Uri linkUrl, IList<LocalizableString> buttonCaptions,
			LocalizableString defaultButtonCaption) =>
			AskWithLink(Dialogs.AskInfo, question, linkText, linkUrl, buttonCaptions, defaultButtonCaption);

		#endregion

		#region Ask Warnings

		public bool AskWarning(LocalizableString question) => Dialogs.AskWarning(question);

		public TEnum AskWarning<TEnum>(LocalizableString question, TEnum defaultButton) where TEnum : Enum =>
			Dialogs.AskWarning(question, defaultButton);

		public string AskWarning(LocalizableString question, IList<LocalizableString> buttonCaptions, LocalizableString defaultButtonCaption) =>
			Dialogs.AskWarning(question, Captions(buttonCaptions), defaultButtonCaption);

		public string AskWarning(LocalizableString question, LocalizableString linkText, Uri linkUrl, IList<LocalizableString> buttonCaptions,
			LocalizableString defaultButtonCaption) =>
			AskWithLink(Dialogs.AskWarning, question, linkText, linkUrl, buttonCaptions, defaultButtonCaption);

		#endregion

		#region Confirmations

		public bool AskConfirmation(LocalizableString question) => Dialogs.AskConfirmation(question);

		#endregion

		#region File and folder dialogs

		public string OpenFile(LocalizableString title, string filters, string initialFilePath = null) =>
			Dialogs.OpenFile(title, filters, initialFilePath);

		/// <summary>
		/// Nothing chosen (cancelled) gives an empty list.
		/// </summary>
		public IEnumerable<string> OpenFiles(LocalizableString title, string filters)
		{
			// Multiselect allows several files, and RestoreDirectory puts the process's current
			// directory back after the dialog closes.
			using (var dialog = new System.Windows.Forms.OpenFileDialog { Title = title, Filter = filters, Multiselect = true, RestoreDirectory = true })
			{
				// FileNames is copied into a list inside the using block, before the dialog is
				// disposed; a cancelled dialog gives an empty list, never null.
				return WinFormsDialogUtils.InvokeShowDialog(dialog) == DialogResult.OK ? dialog.FileNames.ToList() : new List<string>();
			}
		}

		public string SaveFile(LocalizableString title, string filters, string initialFilePath) =>
			Dialogs.SaveFile(title, filters, initialFilePath);

		public string SelectFolder(LocalizableString title) => SelectFolder(title, null);

		public string SelectFolder(LocalizableString title, string initialPath) => SelectFolder(title, LocalizableString.Empty, initialPath);

		/// <summary>
		/// The folder browser has no button text of its own to set. Cancelled gives null.
		/// </summary>
		public string SelectFolder(LocalizableString title, LocalizableString openButtonText, string initialPath)
		{
			using (var dialog = new FolderBrowserDialog { Description = title, ShowNewFolderButton = true })
			{
				// A null or empty path leaves the dialog's own starting folder.
				if (!string.IsNullOrEmpty(initialPath))
				{
					dialog.SelectedPath = initialPath;
				}

				return WinFormsDialogUtils.InvokeShowDialog(dialog) == DialogResult.OK ? dialog.SelectedPath : null;
			}
		}

		#endregion

		/// <summary>
		/// Empty details leave the text unchanged. Otherwise a blank line separates the two; for
		/// example, text "Saved." with details "3 files" gives "Saved.", a newline, an empty line,
		/// then "3 files".
		/// </summary>
		private static string WithDetails(LocalizableString text, LocalizableString details) =>
			details.IsEmpty ? text : $"{(string)text}{Environment.NewLine}{Environment.NewLine}{(string)details}";

		/// <summary>
		/// Keeps the caller's order, which is the order of the buttons.
		/// </summary>
		private static IList<string> Captions(IEnumerable<LocalizableString> captions) =>
			captions.Select(caption => (string)caption).ToList();

		/// <summary>
		/// A message with an OK button and, when there is a link, a button that opens it.
		/// </summary>
		private void ShowWithLink(Func<string, IList<string>, string, string> ask, LocalizableString text, LocalizableString linkText, Uri linkUrl)
		{
			// Without both an address and link text, the box shows only OK and nothing is opened.
			if (linkUrl == null || linkText.IsEmpty)
			{
				ask(text, new[] { OK_CAPTION }, OK_CAPTION);
				return;
			}

			if (ask(text, new[] { OK_CAPTION, (string)linkText }, OK_CAPTION) == linkText)
			{
				// AbsoluteUri throws InvalidOperationException for a relative Uri, so callers must
				// pass an absolute address.
				processRunner.OpenUrl(linkUrl.AbsoluteUri);
			}
		}

		/// <summary>
		/// The link text is appended after the caller's captions. With captions Yes and No and link
		/// text More, the buttons are Yes, No, More. Clicking More opens the address and shows the
		/// same box again; clicking Yes returns "Yes". The link text must differ from every
		/// caption, or that button would always count as the link and the loop would never return
		/// it.
		/// </summary>
		private string AskWithLink(Func<string, IList<string>, string, string> ask, LocalizableString question, LocalizableString linkText,
			Uri linkUrl, IList<LocalizableString> buttonCaptions, LocalizableString defaultButtonCaption)
		{
			var captions = Captions(buttonCaptions);
			// Without a usable link the question is asked once with the caller's captions only.
			if (linkUrl == null || linkText.IsEmpty)
			{
				return ask(question, captions, defaultButtonCaption);
			}

			var captionsWithLink = captions.Concat(new[] { (string)linkText }).ToList();
			while (true)
			{
				var answer = ask(question, captionsWithLink, defaultButtonCaption);
				if (answer != linkText)
				{
					return answer;
				}

				processRunner.OpenUrl(linkUrl.AbsoluteUri);
			}
		}
	}
}
