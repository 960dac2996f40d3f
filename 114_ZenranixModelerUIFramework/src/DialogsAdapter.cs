/*
 * Implements the IDialogs interface by handing every call to the static Dialogs class, so code
 * that receives an IDialogs shows messages, asks questions and picks save paths through the same
 * entry points. No state is kept: each method is a one-line forward with the same arguments, and
 * any return value, default choice or null handling comes from Dialogs, not from this class.
 */
using Eto.Forms;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.UIFramework
{
	/// <summary>
	/// The class holds no fields, so any number of instances behave the same.
	/// </summary>
	[Service]
	public class DialogsAdapter : Utility.IDialogs
	{
        public void Info(string text) => Dialogs.Info(text);
        public void InfoTopLevel(string text) => Dialogs.InfoTopLevel(text);
        public void InfoTopLevel(string text, string linkText, Action linkAction) => Dialogs.InfoTopLevel(text, linkText, linkAction);
        public void Info(string text, string details) => Dialogs.Info(text, details);
        public void Info(string text, string linkText, Action linkAction) => Dialogs.Info(text, linkText, linkAction);
        public void Info(string text, string details, string linkText, Action linkAction) => Dialogs.Info(text, details, linkText, linkAction);
        public void Warning(string text) => Dialogs.Warning(text);
        public void Warning(string text, string details) => Dialogs.Warning(text, details);
        public void Warning(string text, string details, string linkText, Action linkAction) => Dialogs.Warning(text, details, linkText, linkAction);
        public void Error(string text) => Dialogs.Error(text);
        public void Error(string text, string details) => Dialogs.Error(text, details);
        public void Error(string text, string details, string linkText, Action linkAction) => Dialogs.Error(text, details, linkText, linkAction);
        /// <summary>
        /// The generic overloads return the same enum type as defaultButton, and the caption
        /// overloads return a string; which value comes back is decided inside Dialogs.
        /// </summary>
        public TEnum AskQuestion<TEnum>(string question, TEnum defaultButton) => Dialogs.AskQuestion(question, defaultButton);
        public bool AskQuestion(string question) => Dialogs.AskQuestion(question);
        public string AskQuestion(string question, IList<string> buttonCaptions, string defaultButtonCaption) => Dialogs.AskQuestion(question, buttonCaptions, defaultButtonCaption);
        public bool AskInfo(string question) => Dialogs.AskInfo(question);
        public TEnum AskInfo<TEnum>(string question, TEnum defaultButton) => Dialogs.AskInfo(question, defaultButton);
        /// <summary>
        /// Unlike the AskQuestion and AskWarning caption overloads, this one takes a
        /// List&lt;string&gt;. The explicit cast binds the call to the Dialogs.AskInfo overload
        /// taking IList&lt;string&gt;, and the same list reference is passed on.
        /// </summary>
        public string AskInfo(string question, List<string> buttonCaptions, string defaultButtonCaption) => Dialogs.AskInfo(question, (IList<string>)buttonCaptions, defaultButtonCaption);
        public bool AskWarning(string question) => Dialogs.AskWarning(question);
        public TEnum AskWarning<TEnum>(string question, TEnum defaultButton) => Dialogs.AskWarning(question, defaultButton);
        public string AskWarning(string question, IList<string> buttonCaptions, string defaultButtonCaption) => Dialogs.AskWarning(question, buttonCaptions, defaultButtonCaption);
        /// <summary>
        /// The link overloads keep the caller's parameter order, with link text and action before
        /// the captions.
        /// </summary>
        public string AskWarning(string question, string linkText, Action linkAction, IList<string> buttonCaptions, string defaultButtonCaption) => Dialogs.AskWarning(question, linkText, linkAction, buttonCaptions, defaultButtonCaption);
        public string AskInfo(string question, string linkText, Action linkAction, IList<string> buttonCaptions, string defaultButtonCaption) => Dialogs.AskInfo(question, linkText, linkAction, buttonCaptions, defaultButtonCaption);
        public bool AskConfirmation(string question) => Dialogs.AskConfirmation(question);
        public string SaveFile(string title, string filter, string initialFileName) => Dialogs.SaveFile(title, filter, initialFileName);
    }
}
