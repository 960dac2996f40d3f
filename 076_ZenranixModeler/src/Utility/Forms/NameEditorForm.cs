/*
 * Modal form that edits a single name, shown as a plain text box or, when UsePasswordChar is set
 * before the controls are collected, as a password box. Pressing OK trims the name and runs the
 * configured check inside a progress dialog. The form accepts when no check is set or when the
 * check passes.
 */
using System;
using System.Security;
using Zenranix.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility.Profiling;

namespace Zenranix.Modeler.Utility.Forms
{
	internal sealed class NameEditorForm : DefaultFormSpec
	{
		private IDialogs _mxDialogs;
		private IProgressDialog _progressDialog;
		/// <summary>
		/// Set by CheckName or ValidateName, with a later call replacing an earlier one; when it is
		/// null, every name is accepted.
		/// </summary>
		private Func<string, bool> checkName;

		public NameEditorForm(IDialogs dialogs, IProgressDialog progressDialog, LocalizableString formTitle, string initialName = "")
		{
			_mxDialogs = dialogs;
			_progressDialog = progressDialog;
			Title = formTitle;
			SelectedName = initialName;
		}

		public override string Title { get; }

		public override int Width => 450;

		[PublicAPI]
		public string SelectedName { get; private set; }

		[PublicAPI]
		public bool UsePasswordChar { get; set; }

		public override void CollectControls(Zenranix.Modeler.UIFramework.IGroup grp, Zenranix.Modeler.UIFramework.IUIFrameworkForm uiForm)
		{
			if (UsePasswordChar)
			{
				(grp.AddPasswordTextBox("Password", false).Get(() => SecureStringUtil.ToSecureString(SelectedName))).Set(delegate(SecureString password)
				{
					SelectedName = SecureStringUtil.ToUnsecuredString(password);
				});
			}
			else
			{
				(grp.AddTextBox("Name").Get(() => SelectedName)).Set(delegate(string name)
				{
					SelectedName = name;
				});
			}
		}

		public override bool OnOKPressed()
		{
			using (PerformanceLogger.Measure(113, "Renaming items upon pressing 'OK' in the 'Rename' dialog"))
			{
				return _progressDialog.Do(Localizations.I18n("Checking name..."), () =>
				{
					// Trimming happens before the check, so both the check and the caller see "
					// Orders " as "Orders".
					SelectedName = SelectedName.Trim();
					return checkName?.Invoke(SelectedName) ?? true;
				});
			}
		}

		public NameEditorForm CheckName(Func<string, bool> _checkName)
		{
			checkName = _checkName;
			return this;
		}

		/// <summary>
		/// Wraps a validator that returns a Result: a failure shows its error message in an error
		/// dialog and rejects the name.
		/// </summary>
		public NameEditorForm ValidateName(Func<string, Result> validateName)
		{
			checkName = (string name) =>
			{
				Result result = validateName(name);
				if (result.Failed)
				{
					_mxDialogs.Error(result.ErrorMessage);
				}
				return result.Successful;
			};
			return this;
		}
	}
}
