using Zenranix.Modeler.Internationalization;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Utility
{

	/// <summary>
	/// The implementation of this interface is responsible for presenting dialogs to the user.
	/// </summary>
	/// <remarks>
	/// Try avoiding linking messages directly with form components such as returning true/false dependent on button clicks,
	/// same goes for all generalized types - they are all in disguise of enumerations,
	/// later those messages will be changed with custom forms triggered based on enum value
	/// </remarks>
	public interface IDialogs
	{
		#region Information

		/// <summary>
		/// Shows a dialog with the provided message for information purposes.
		/// </summary>
		/// <param name="text">The message to show.</param>
		void Info(LocalizableString text);

		/// <summary>
		/// Shows a dialog with the provided messages for information purposes.
		/// </summary>
		/// <param name="text">The message to show.</param>
		/// <param name="details">Additional information for the user.</param>
		void Info(LocalizableString text, LocalizableString details);

		/// <summary>
		/// Shows a dialog with the provided messages for information purposes.
		/// </summary>
		/// <param name="text">The message to show.</param>
		/// <param name="exception">The exception providing more information for the error message.</param>
		void Info(LocalizableString text, Exception exception);

		/// <summary>
		/// Shows a dialog with the provided messages for information purposes.
		/// </summary>
		/// <param name="text">The message to show.</param>
		/// <param name="linkText">Text for the link to be shown.</param>
		/// <param name="linkUrl">Url that should be retrieved when users clicks linkText.</param>
		void Info(LocalizableString text, LocalizableString linkText, Uri linkUrl);

		/// <summary>
		/// Shows a dialog with the provided message and a link that runs linkAction when clicked.
		/// </summary>
		void Info(LocalizableString text, LocalizableString linkText, Action linkAction);

		/// <summary>
		/// Shows a dialog with the provided messages for information purposes.
		/// </summary>
		/// <param name="text">The message to show.</param>
		/// <param name="details">Additional information for the user.</param>
		/// <param name="linkText">Text for the link to be shown.</param>
		/// <param name="linkUrl">Url that should be retrieved when users clicks linkText.</param>
		void Info(LocalizableString text, LocalizableString details, LocalizableString linkText, Uri linkUrl);

		/// <summary>
		/// Shows a dialog with the provided messages for information purposes.
		/// Make sure that parameter descr and the details are the same in all other functions of the same name,
		/// otherwise it could happen that the warning dialog is not shown (because the dialog checks by type and unique params).
		/// </summary>
		/// <param name="text">The message to show.</param>
		/// <param name="linkText">Text for the link to be shown.</param>
		/// <param name="linkUrl">Url that should be retrieved when users clicks linkText.</param>
		/// <param name="shouldShowAgainPointer">checkbox pointer instance.</param>
		/// <param name="okButtonText">OK answer text.</param>
        /// <param name="cancelButtonText">Cancel answer text.</param>
		bool InfoDontShowAgain(LocalizableString text, LocalizableString linkText, Uri linkUrl, Pointer<bool> shouldShowAgainPointer, LocalizableString okButtonText, LocalizableString cancelButtonText);

		/// <summary>
		/// Shows an information dialog on top of the application, for messages not raised by the user's own action.
		/// </summary>
		void InfoTopLevel(LocalizableString text);

		/// <summary>
		/// Shows an information dialog with details on top of the application.
		/// </summary>
		void InfoTopLevel(LocalizableString text, LocalizableString details);

		#endregion


		#region Warnings

		/// <summary>
		/// Shows a dialog with the provided message for warning purposes.
		/// </summary>
		/// <param name="text">The message to show.</param>
		void Warning(LocalizableString text);

		/// <summary>
		/// Shows a dialog with the provided message for warning purposes.
		/// </summary>
		/// <param name="text">The message to show.</param>
		/// <param name="details">Additional information for the user.</param>
		void Warning(LocalizableString text, LocalizableString details);
		
		/// <summary>
		/// Shows a dialog with the provided message for warning purposes.
		/// </summary>
		/// <param name="text">The message to show.</param>
		/// <param name="details">Additional information for the user.</param>
		/// <param name="linkText">Text for the link to be shown.</param>
		/// <param name="linkUrl">Url that should be retrieved when users clicks linkText.</param>
		void Warning(LocalizableString text, LocalizableString details, LocalizableString linkText, Uri linkUrl);

		/// <summary>
		/// Shows a warning dialog on top of the application.
		/// </summary>
		void WarningTopLevel(LocalizableString text);
		#endregion
		

		#region Errors

		/// <summary>
		/// Shows an error dialog with the provided message.
		/// </summary>
		/// <param name="text">The message to show.</param>
		void Error(LocalizableString text);

		/// <summary>
		/// Shows an error dialog with the provided message.
		/// </summary>
		/// <param name="text">The message to show.</param>
		/// <param name="exception">The exception providing more information for the error message.</param>
		void Error(LocalizableString text, Exception exception);
		
		/// <summary>
		/// Shows an error dialog with the provided message.
		/// </summary>
		/// <param name="text">The message to show.</param>
		/// <param name="details">Additional information for the user.</param>
		void Error(LocalizableString text, LocalizableString details);

		/// <summary>
		/// Shows an error dialog with the provided message.
		/// </summary>
		/// <param name="text">The message to show.</param>
		/// <param name="details">Additional information for the user.</param>
		/// <param name="linkText">Text for the link to be shown.</param>
		/// <param name="linkUrl">Url that should be retrieved when users clicks linkText.</param>
		void Error(LocalizableString text, LocalizableString details, LocalizableString linkText, Uri linkUrl);

		/// <summary>
		/// Shows an error dialog with the provided message.
		/// </summary>
		/// <param name="text">The message to show.</param>
		/// <param name="details">Additional information for the user.</param>
		/// <param name="linkText">Text for the link to be shown.</param>
		/// <param name="linkAction">The action that client should take when link is clicked.</param>
		void Error(LocalizableString text, LocalizableString details, LocalizableString linkText, Action linkAction);

		/// <summary>
		/// Shows a blocking error dialog.
		/// </summary>
		/// <param name="text">The message to show.</param>
		/// <param name="buttonCaptions">Names of the buttons available to the user.</param>
		/// <param name="defaultButtonCaption">Name of the button that should be highlighted, defaults to buttonCaptions.First(),
		/// if null.</param>
		/// <param name="checkboxText">Text for the checkbox.</param>
		/// <param name="checkboxPointer">checkbox pointer instance.</param>
		/// <param name="linkText">Text for the link.</param>
		/// <param name="linkUrl">Url for the link that points to website.</param>
		/// <returns>Label of the button chosen by a user.</returns>
		string Error(LocalizableString text, IList<LocalizableString> buttonCaptions, LocalizableString defaultButtonCaption, LocalizableString checkboxText, Pointer<bool> checkboxPointer, LocalizableString linkText, Uri linkUrl);

		/// <summary>
		/// Shows an error based on result.
		/// For error result it shows error messages, for successful result it shows possible warnings
		/// </summary>
		/// <param name="result">Result based on which dialog has to be shown.</param>
		void Error(Result result);

		/// <summary>
		/// Shows an error dialog with details on top of the application.
		/// </summary>
		void ErrorTopLevel(LocalizableString text, LocalizableString details);
		#endregion


		#region Questions

		/// <summary>
		/// Presents a simple question to user with 'Yes' and 'No' buttons.
		/// </summary>
		/// <returns>
		/// True if user clicked 'Yes'.
		/// False if user clicked 'No'.
		/// </returns>
		bool AskQuestion(LocalizableString question);

		/// <summary>
		/// Presents a simple question to user with selected 'TEnum' buttons.
		/// </summary>
		/// <typeparam name="TEnum">Enum which extends question dialog answers.</typeparam>
		/// <param name="question">Question which is asked to the user.</param>
		/// <param name="defaultButton">Default selected button in the question dialog.</param>
		/// <returns>
		/// Selected answer button by the user.
		/// </returns>
		TEnum AskQuestion<TEnum>(LocalizableString question, TEnum defaultButton) where TEnum : Enum;

		/// <summary>
		/// Presents a simple question to user with selected 'TEnum' buttons.
		/// </summary>
		/// <typeparam name="TEnum">Enum which extends question dialog answers.</typeparam>
		/// <param name="question">Question which is asked to the user.</param>
		/// <param name="details">More details about the dialog.</param>
		/// <param name="defaultButton">Default selected button in the question dialog.</param>
		/// <returns>
		/// Selected answer button by the user.
		/// </returns>
		TEnum AskQuestion<TEnum>(LocalizableString question, LocalizableString details, TEnum defaultButton) where TEnum : Enum;

		/// <summary>
		/// Presents a simple question to user with custom names on the available buttons.
		/// </summary>
		/// <param name="question">Question which is asked to the user.</param>
		/// <param name="buttonCaptions">Names for the buttons.</param>
		/// <param name="defaultButtonCaption">Button which will be seleceted by default.</param>
		/// <returns>
		/// Name of the button which the user has chosen.
		/// May be null if dialog is closed without choosing a button.
		/// </returns>
		string AskQuestion(LocalizableString question, IList<LocalizableString> buttonCaptions, LocalizableString defaultButtonCaption);

		/// <summary>
		/// Presents a simple question to user with custom names on the available buttons.
		/// </summary>
		/// <param name="question">Question which is asked to the user.</param>
		/// <param name="details">More details about the dialog.</param>
		/// <param name="buttonCaptions">Names for the buttons.</param>
		/// <param name="defaultButtonCaption">Button which will be seleceted by default.</param>
		/// <returns>
		/// Name of the button which the user has chosen.
		/// May be null if dialog is closed without choosing a button.
		/// </returns>
		string AskQuestion(LocalizableString question, LocalizableString details, IList<LocalizableString> buttonCaptions, LocalizableString defaultButtonCaption);

		/// <summary>
		/// Presents a simple question to user with custom names on the available buttons.
		/// </summary>
		/// <param name="question">Question which is asked to the user.</param>
		/// <param name="details">More details about the dialog.</param>
		/// <param name="buttonCaptions">Names for the buttons.</param>
		/// <param name="defaultButtonCaption">Button which will be seleceted by default.</param>
		/// <param name="dontAskAgainPointer">Text which will be put at the bottom of the choices.</param>
		/// <returns>
		/// Name of the button which the user has chosen.
		/// May be null if dialog is closed without choosing a button.
		/// </returns>
		string AskQuestion(LocalizableString question, LocalizableString details, IList<LocalizableString> buttonCaptions, LocalizableString defaultButtonCaption, Pointer<bool> dontAskAgainPointer);
		#endregion



        #region Ask Infos

        /// <summary>
        /// Presents a simple question noticeable to user with 'Yes' and 'No' buttons.
        /// </summary>
        /// <returns>
        /// True if user clicked 'Yes'.
        /// False if user clicked 'No'.
        /// </returns>
        bool AskInfo(LocalizableString question);

        /// <summary>
        /// Presents a simple question noticeable to user with selected 'TEnum' buttons.
        /// </summary>
        /// <typeparam name="TEnum">Enum which extends question dialog answers.</typeparam>
        /// <param name="question">Question which is asked to the user.</param>
        /// <param name="defaultButton">Default selected button in the question dialog.</param>
        /// <returns>
        /// Selected answer button by the user.
        /// </returns>
        TEnum AskInfo<TEnum>(LocalizableString question, TEnum defaultButton) where TEnum : Enum;

        /// <summary>
        /// Presents a simple question noticeable to user with custom names on the available buttons.
        /// </summary>
        /// <param name="question">Question which is asked to the user.</param>
        /// <param name="buttonCaptions">Names for the buttons.</param>
        /// <param name="defaultButtonCaption">Button which will be seleceted by default.</param>
        /// <returns>
        /// Name of the button which the user has chosen.
        /// May be null if dialog is closed without choosing a button.
        /// </returns>
        string AskInfo(LocalizableString question, IList<LocalizableString> buttonCaptions, LocalizableString defaultButtonCaption);

        /// <summary>
        /// Presents a simple question noticeable to user with custom names on the available buttons.
        /// </summary>
        /// <param name="question">Question which is asked to the user.</param>
        /// <param name="linkText">Text for the link to be shown.</param>
        /// <param name="linkUrl">Url that should be retrieved when users clicks linkText.</param>
        /// <param name="buttonCaptions">Names for the buttons.</param>
        /// <param name="defaultButtonCaption">Button which will be seleceted by default.</param>
        /// <returns>
        /// Name of the button which the user has chosen.
        /// May be null if dialog is closed without choosing a button.
        /// </returns>
        string AskInfo(LocalizableString question, LocalizableString linkText, Uri linkUrl, IList<LocalizableString> buttonCaptions, LocalizableString defaultButtonCaption);

        #endregion



		#region Ask Warnings
		/// <summary>
		/// Presents a simple warning question to user with 'Yes' and 'No' buttons.
		/// </summary>
		/// <returns>
		/// True if user clicked 'Yes'.
		/// False if user clicked 'No'.
		/// </returns>
		bool AskWarning(LocalizableString question);
		
		/// <summary>
		/// Presents a simple warning question to user with selected 'TEnum' buttons.
		/// </summary>
		/// <typeparam name="TEnum">Enum which extends question dialog answers.</typeparam>
		/// <param name="question">Question which is asked to the user.</param>
		/// <param name="defaultButton">Default selected button in the question dialog.</param>
		/// <returns>
		/// Selected answer button by the user.
		/// </returns>
		TEnum AskWarning<TEnum>(LocalizableString question, TEnum defaultButton) where TEnum : Enum;

		/// <summary>
		/// Presents a simple warning question to user with custom names on the available buttons.
		/// </summary>
		/// <param name="question">Question which is asked to the user.</param>
		/// <param name="buttonCaptions">Names for the buttons.</param>
		/// <param name="defaultButtonCaption">Button which will be seleceted by default.</param>
		/// <returns>
		/// Name of the button which the user has chosen.
		/// May be null if dialog is closed without choosing a button.
		/// </returns>
		string AskWarning(LocalizableString question, IList<LocalizableString> buttonCaptions, LocalizableString defaultButtonCaption);

        /// <summary>
        /// Presents a simple warning question to user with custom names on the available buttons.
        /// </summary>
        /// <param name="question">Question which is asked to the user.</param>
        /// <param name="linkText">Text for the link to be shown.</param>
        /// <param name="linkUrl">Url that should be retrieved when users clicks linkText.</param>
        /// <param name="buttonCaptions">Names for the buttons.</param>
        /// <param name="defaultButtonCaption">Button which will be seleceted by default.</param>
        /// <returns>
        /// Name of the button which the user has chosen.
        /// May be null if dialog is closed without choosing a button.
        /// </returns>
        string AskWarning(LocalizableString question, LocalizableString linkText, Uri linkUrl, IList<LocalizableString> buttonCaptions, LocalizableString defaultButtonCaption);

		#endregion


		#region Confirmations

		/// <summary>
		/// Shows a modal (not blocking the rest of application) dialog asking for user input.
		/// Depending on the flags in <code>settings</code> may be a runtime dialog error.
		/// </summary>
		/// <param name="question">Question which is asked to the user.</param>
		/// <returns>
		/// True if user confirmed inquiry.
		/// False otherwise.
		/// NOTE:
		/// Inquiry is always treated as false if no dialog service implementation is provided or the dialog is supposed to be a runtime error.
		/// </returns>
		bool AskConfirmation(LocalizableString question);

		#endregion

		#region File and folder dialogs

		/// <summary>
		/// Lets the user select a file to be opened.
		/// </summary>
		/// <param name="title">The title of the dialog.</param>
		/// <param name="filters">The file filters in the form 'Description|*.ext|Description 2|*.ext2'.</param>
		/// <param name="initialFilePath">
		/// The initial file path to start with for this dialog. If null, no file will be selected.
		/// </param>
		/// <returns>The selected file path, or null if it has been cancelled.</returns>
		string OpenFile(LocalizableString title, string filters, string initialFilePath = null);

		/// <summary>
		/// Lets the user select one or more files to be opened.
		/// </summary>
		/// <param name="title">The title of the dialog.</param>
		/// <param name="filters">The file filters in the form 'Description|*.ext|Description 2|*.ext2'.</param>
		/// <returns>The set of selected file path, or an empty set if it has been cancelled.</returns>
		IEnumerable<string> OpenFiles(LocalizableString title, string filters);

		/// <summary>
		/// Lets the user select the name and location for a file to be created.
		/// </summary>
		/// <param name="title">
		/// The title of the dialog.
		/// </param>
		/// <param name="filters">
		/// The file filters in the form 'Description|*.ext|Description 2|*.ext2'.
		/// </param>
		/// <param name="initialFilePath">
		/// The initial file path to start with for this dialog.
		/// If empty string, it will use MyDocuments path.
		/// If null, no file name will be set.
		/// </param>
		/// <returns>
		/// The selected file path, or null if it has been cancelled.
		/// </returns>
		string SaveFile(LocalizableString title, string filters, string initialFilePath);

		/// <summary>
		/// Lets the user select a folder.
		/// </summary>
		/// <param name="title">The title of the dialog.</param>
		/// <returns>The selected file path, or null if it has been cancelled.</returns>
		string SelectFolder(LocalizableString title);

		/// <summary>
		/// Lets the user select a folder.
		/// </summary>
		/// <param name="title">The title of the dialog.</param>
		/// <param name="initialPath">
		/// The initial path to start with for this dialog. If null, no file will be selected.
		/// </param>
		/// <returns>The selected file path, or null if it has been cancelled.</returns>
		string SelectFolder(LocalizableString title, string initialPath);

		/// <summary>
		/// Lets the user select a folder.
		/// </summary>
		/// <param name="title">The title of the dialog.</param>
		/// <param name="openButtonText">The text on the Open button. Open will be used when this parameter is null. </param>
		/// <param name="initialPath">
		/// The initial path to start with for this dialog. If null, no file will be selected.
		/// </param>
		/// <returns>The selected file path, or null if it has been cancelled.</returns>
		string SelectFolder(LocalizableString title, LocalizableString openButtonText, string initialPath);
		
		#endregion

	}
}
