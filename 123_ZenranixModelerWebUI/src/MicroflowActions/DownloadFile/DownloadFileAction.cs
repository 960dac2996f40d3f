using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.WebUI.MicroflowActions.DownloadFile
{
	/// <summary>
	/// Represents a download file action. This action downloads the file selected by the variable in a declaring FileDocumentVariableName.
	/// </summary>
	[ModelClass("Microflows", "DownloadFileAction", SdkName = "Microflows$DownloadFileAction")]
	[UIName("Download file")]
	[AllowedFlows(AllowedIn.Microflows)]
	public sealed class DownloadFileAction : MicroflowAction, IUseVariable
	{
		public const string DEFAULT_FILE_DOCUMENT_VARIABLE_NAME = "";
		public const bool DEFAULT_SHOW_FILE_IN_BROWSER = false;
		private readonly UndoAware<string> _fileDocumentVariableName;
		private readonly UndoAware<bool> _showFileInBrowser;

		/// <inheritdoc/>
		public override void Check(IProblems problems)
		{
			base.Check(problems);

			// An empty name is the default value, so this reports an action that never had a
			// variable chosen, and returns early because there is nothing to look up.
			if (FileDocumentVariableName == "")
			{
				problems.AddError(ProblemDescriptions.CE0231__NO_FILE_DOCUMENT_SPECIFIED).At(this);
				return;
			}

			// The variable is resolved from the scope at this action's position, so renaming or
			// moving it elsewhere in the flow changes the outcome.
			Variable fileDocumentVariable = Container.FindScopeVariable(FileDocumentVariableName);

			// Any object of File Document or a specialization passes, and so does an external file
			// entity; non-object variables always fail.
			if (!VariableIsValid(fileDocumentVariable, this))
			{
				problems.AddError(ProblemDescriptions.CE0480__VARIABLE_TYPE_SHOULD_BE_FILE_DOCUMENT_OR_A_SPECIALIZATION_OR_AN_EXTERNAL_FILE_ENTITY_BUT_GOT_SOMETHING_ELSE(SystemModule.FileDocumentId.ToString(), fileDocumentVariable.DataType.ToString())).At(this);
			}
		}

		/// <summary>
		/// Only an exact, case-sensitive match is renamed, which keeps the stored name in sync when
		/// the variable is renamed elsewhere.
		/// </summary>
		public void RenameVariable(string oldName, string newName)
		{
			if (FileDocumentVariableName == oldName)
				FileDocumentVariableName = newName;
		}

		public IList<string> GetUsedVariables()
		{
			var result = new List<string>();
			// An empty name means no variable is set, so an empty list is returned rather than a
			// list holding an empty string.
			if (FileDocumentVariableName != "")
				result.Add(FileDocumentVariableName);

			return result;
		}

		public override string GetCaption()
		{
			// Without a variable the base caption is used; with variable "Doc" the caption becomes
			// "Download file Doc".
			return string.IsNullOrEmpty(FileDocumentVariableName) ? base.GetCaption() : Localizations.I18nWithContext("Download file {0}", "Microflow activity", FileDocumentVariableName);
		}

		/// <summary>
		/// Shared as a static check so other callers can apply the same file-variable rule.
		/// </summary>
		public static bool VariableIsValid(Variable arg, IHasContext context)
		{
			if (arg.DataType.IsObject)
			{
				// Verify if a variable type (arg) can be assigned to the selected file document (context), or a specialization
				if (arg.DataType.CanBeUsedAs(context, DataType.Object(SystemModule.FileDocumentId)))
				{
					return true;
				}

				// Check if the variable type is an external file entity
				// an external file entity is not a file document, but it can be downloaded
				var entity = context.GetProject().Resolve(arg.DataType.EntityId);
				return entity.IsRemoteFileEntity;
			}
			else
			{
				// Not an object variable, so it can't be a file document or a specialization of file document or an external file entity
				return false;
			}
		}

		public DownloadFileAction(ActionActivity container)
			: base(container)
		{
			// Both fields start at the public defaults, so a new action has no variable and
			// downloads rather than opening in the browser.
			_fileDocumentVariableName = new UndoAware<string>(this, DEFAULT_FILE_DOCUMENT_VARIABLE_NAME);
			_showFileInBrowser = new UndoAware<bool>(this, DEFAULT_SHOW_FILE_IN_BROWSER);
		}

		/// <summary>
		/// The variable name specifying from which file document the file should be downloaded. The selected file document should inherit from System.FileDocument.
		/// </summary>
		[ModelProperty("FileDocumentVariableName", RetentionType.Core, SdkName = "fileDocumentVariableName")]
		public string FileDocumentVariableName
		{
			get
			{
				return _fileDocumentVariableName.Value;
			}
			set
			{
				_fileDocumentVariableName.Value = value;
			}
		}

		/// <summary>
		/// If checked, the file is shown in a new tab instead of downloaded.
		/// </summary>
		[ModelProperty("ShowFileInBrowser", RetentionType.Core, SdkName = "showFileInBrowser")]
		public bool ShowFileInBrowser
		{
			get
			{
				return _showFileInBrowser.Value;
			}
			set
			{
				_showFileInBrowser.Value = value;
			}
		}

		/// <inheritdoc/>
		public override string GetHelpPageName()
		{
			return "download-file";
		}
	}
}
