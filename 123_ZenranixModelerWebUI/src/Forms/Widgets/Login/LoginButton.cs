/*
 * Defines the sign-in button widget. On export it links itself to the document's username and
 * password text boxes. It can also link to a validation message widget, named by a persisted,
 * undoable string. Rename notifications keep that name up to date, and an empty name means there
 * is no target.
 */
using System.Linq;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;
using Zenranix.Modeler.WebUI.Util;
using Newtonsoft.Json;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms.Exporter;


namespace Zenranix.Modeler.WebUI.Forms.Widgets.Login
{
	[UINameAttribute("Sign-in button")]
	[ModelClass("Forms", "LoginButton", SdkName = "Pages$LoginButton")]
	[SupportedOn(FeatureContext.Web)]
	public sealed class LoginButton : Button, IRenameListener
	{
		public LoginButton(IWidgetContainer container, string languageCode) : this(container)
		{
			UndoManager.JustDo(this, () => Caption.TemplateText.Set(languageCode, "Sign in"));
		}

		public const string DEFAULT_VALIDATION_MESSAGE_WIDGET = "";

		private readonly UndoAware<string> _validationMessageWidget;

		public override void Check(IProblems problems)
		{
			base.Check(problems);
			ProblemsUtil.CheckWidgetReference<ValidationMessage>(problems, this, "validation message target", this.ValidationMessageWidget, "a validation message widget", false, null);
		}

		protected override void WriteWidgetProperties(JsonWriter writer, IExportContext context)
		{
			base.WriteWidgetProperties(writer, context);
			// Single requires exactly one LoginIdTextBox and one PasswordTextBox in the whole
			// document, and throws when there are none or several, so the export fails.
			LoginIdTextBox loginIdTextBox = this.GetDocument().GetAllStorageObjects<LoginIdTextBox>().Single();
			PasswordTextBox passwordText = this.GetDocument().GetAllStorageObjects<PasswordTextBox>().Single();
			// An empty name skips the lookup. A name matching no widget gives null through
			// FirstOrDefault. In both cases an empty string is written as the ID below.
			Widget validationMessageWidget = ValidationMessageWidget != "" ? ((FormBase)(object)this.GetDocument()).GetWidgets(ValidationMessageWidget).FirstOrDefault() : null;
			JsonWriterUtil.WriteProperty(writer, "loginIdTextBoxId", context.GetExportID(loginIdTextBox, null));
			JsonWriterUtil.WriteProperty(writer, "passwordTextBoxId", context.GetExportID(passwordText, null));
			JsonWriterUtil.WriteProperty(writer, "validationMessageWidgetId", validationMessageWidget != null ? context.GetExportID(validationMessageWidget, null) : "");
		}

		protected override string GetClientWidgetType()
		{
			return "mxui.widget.LoginButton";
		}

		public void OnRename(string oldName, string newName)
		{
			// Only an exact match of a set name is replaced. Renaming widget "msg1" to "msg2"
			// retargets the button, and renames of other widgets leave it alone.
			if (!string.IsNullOrEmpty(ValidationMessageWidget) && ValidationMessageWidget == oldName)
				ValidationMessageWidget = newName;
		}

		[ModelProperty("ValidationMessageWidget", RetentionType.Persistent, SdkName = "validationMessageWidget")]
		public string ValidationMessageWidget
		{
			get => _validationMessageWidget.Value; set => _validationMessageWidget.Value = value;
		}

		public override string GetHelpPageName() => "sign-in-button";

		private LoginButton(IWidgetContainer container) : base(container)
		{
			// Starts empty, which the export and rename code treat as no validation message
			// target.
			_validationMessageWidget = new UndoAware<string>(this, "", false);
		}
	}
}
