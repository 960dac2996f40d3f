/*
 * Implements IDialogs without any user interface. Info and Warning calls return at once and show
 * or log nothing. Most error, question, confirmation and file or folder selection calls throw
 * NotSupportedException rather than wait for an answer that no one can give. The only call that
 * returns a value is InfoDontShowAgain. Callers therefore get no output from messages, and they
 * cannot rely on these dialogs for any decision the user would normally make.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.CommandLine.Shared
{
	[Service]
	public class DummyDialogs : IDialogs
	{
		/// <summary>
		/// The message is discarded and not sent to the console either, so this type leaves no
		/// trace of informational output.
		/// </summary>
		public void Info(string text)
		{
		}

		public void InfoTopLevel(string text)
		{
		}

		public void Info(string text, string details)
		{
		}

		public void InfoTopLevel(string text, string details)
		{
		}

		public void Info(string text, string linkText, Uri linkUrl)
		{
		}

		public void InfoTopLevel(string text, string linkText, Uri linkUrl)
		{
		}

		public void Info(string text, string details, string linkText, Uri linkUrl)
		{
		}

		/// <summary>
		/// Returns false without reading or writing shouldShowAgainPointer, so any stored
		/// show-again setting keeps its current value. The button captions are ignored.
		/// </summary>
		public bool InfoDontShowAgain(string text, string linkText, Uri linkUrl, Pointer<bool> shouldShowAgainPointer, string okButtonText, string cancelButtonText)
		{
			return false;
		}

		/// <summary>
		/// Warnings are dropped the same way as info messages and never interrupt the caller.
		/// </summary>
		public void Warning(string text)
		{
		}

		public void WarningTopLevel(string text)
		{
		}

		public void Warning(string text, string details)
		{
		}

		public void Warning(string text, string details, string linkText, Uri linkUrl)
		{
		}

		/// <summary>
		/// Errors throw instead of being dropped, so a failure that would have been shown to the
		/// user reaches the caller as an exception and is not lost.
		/// </summary>
		public void Error(string text)
		{
			throw new NotSupportedException();
		}

		public void Error(string text, string details)
		{
			throw new NotSupportedException();
		}
		
		public void ErrorTopLevel(string text, string details)
		{
			throw new NotSupportedException();
		}

		public void Error(string text, string details, string linkText, Uri linkUrl)
		{
			throw new NotSupportedException();
		}

		public void Error(string text, string details, string linkText, Action linkAction)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// There is nobody to answer, so no default answer is chosen and the call throws.
		/// </summary>
		public bool AskQuestion(string question)
		{
			throw new NotSupportedException();
		}

		public bool AskQuestionTopLevel(string question)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// defaultButton is not returned as a fallback answer; the call throws like the other
		/// question overloads.
		/// </summary>
		public TEnum AskQuestion<TEnum>(string question, TEnum defaultButton) where TEnum : Enum
		{
			throw new NotSupportedException();
		}

		public string AskQuestion(string question, IList<string> buttonCaptions, string defaultButtonCaption)
		{
			throw new NotSupportedException();
		}

		public bool AskInfo(string question)
		{
			throw new NotSupportedException();
		}

		public TEnum AskInfo<TEnum>(string question, TEnum defaultButton) where TEnum : Enum
		{
			throw new NotSupportedException();
		}

		public string AskInfo(string question, IList<string> buttonCaptions, string defaultButtonCaption)
		{
			throw new NotSupportedException();
		}

		public string AskInfo(string question, string linkText, Uri linkUrl, IList<string> buttonCaptions, string defaultButtonCaption)
		{
			throw new NotSupportedException();
		}

		public bool AskWarning(string question)
		{
			throw new NotSupportedException();
		}

		public TEnum AskWarning<TEnum>(string question, TEnum defaultButton) where TEnum : Enum
		{
			throw new NotSupportedException();
		}

		public string AskWarning(string question, IList<string> buttonCaptions, string defaultButtonCaption)
		{
			throw new NotSupportedException();
		}

		public string AskWarningTopLevel(string question, IList<string> buttonCaptions, string defaultButtonCaption)
		{
			throw new NotSupportedException();
		}

		public string AskWarning(string question, string linkText, Uri linkUrl, IList<string> buttonCaptions, string defaultButtonCaption)
		{
			throw new NotSupportedException();
		}

		public TEnum AskErrorTopLevel<TEnum>(string question, TEnum defaultButton) where TEnum : Enum
		{
			throw new NotSupportedException();
		}

	    /// <summary>
	    /// A confirmation throws as well, so an operation that asks before it proceeds does not go
	    /// ahead silently.
	    /// </summary>
	    public bool AskConfirmation(string question)
	    {
            throw new NotSupportedException();
	    }

	    /// <summary>
	    /// Path selection throws, so code that depends on these dialogs to choose a file or folder
	    /// cannot complete when this implementation is used.
	    /// </summary>
	    public string OpenFile(string title, string filter, string initialFileName = null)
		{
			throw new NotSupportedException();
		}

		public IEnumerable<string> OpenFiles(string title, string filter)
		{
			throw new NotImplementedException();
		}

		public string SaveFile(string title, string filter, string initialFileName)
		{
			throw new NotSupportedException();
		}

		public string SelectFolder()
		{
			throw new NotSupportedException();
		}
	}
}
