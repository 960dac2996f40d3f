using System;
using Newtonsoft.Json;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Exporter;

namespace Zenranix.Modeler.WebUI.Forms.Commons
{
    /// <summary>
    /// The question an action asks before it runs, with the captions of the buttons that go on
    /// and that cancel. The action owns it (CallWorkflowClientAction.ConfirmationInfo).
    /// </summary>
    [ModelClass("Forms", "ConfirmationInfo", SdkName = "Pages$ConfirmationInfo")]
    public sealed class ConfirmationInfo : DocumentObject<IDocumentObject>
    {
        private readonly UndoAware<Text> _question;
        private readonly UndoAware<Text> _proceedButtonCaption;
        private readonly UndoAware<Text> _cancelButtonCaption;

        public ConfirmationInfo(IDocumentObject container) : base(container)
        {
            _question = new UndoAware<Text>(this, null);
            _proceedButtonCaption = new UndoAware<Text>(this, null);
            _cancelButtonCaption = new UndoAware<Text>(this, null);
        }

        [ModelProperty("Question", RetentionType.Owned, SdkName = "question")]
        public Text Question
        {
            get { return _question.Value; }
            set { _question.Value = Own(value); }
        }

        [ModelProperty("ProceedButtonCaption", RetentionType.Owned, SdkName = "proceedButtonCaption")]
        public Text ProceedButtonCaption
        {
            get { return _proceedButtonCaption.Value; }
            set { _proceedButtonCaption.Value = Own(value); }
        }

        [ModelProperty("CancelButtonCaption", RetentionType.Owned, SdkName = "cancelButtonCaption")]
        public Text CancelButtonCaption
        {
            get { return _cancelButtonCaption.Value; }
            set { _cancelButtonCaption.Value = Own(value); }
        }

        private Text Own(Text text)
        {
            if (text != null)
                text.Container = this;
            return text;
        }

        /// <summary>
        /// The question and the captions must be filled in the default language; getPropertyName
        /// names the property of the owner (e.g. "Confirmation") the problems are shown under.
        /// </summary>
        public void Check(IProblems problems, Func<string> getPropertyName)
        {
            Question?.ErrorIfEmpty(problems, this, getPropertyName, "The question of the confirmation is empty");
            ProceedButtonCaption?.ErrorIfEmpty(problems, this, getPropertyName, "The caption of the proceed button of the confirmation is empty");
            CancelButtonCaption?.ErrorIfEmpty(problems, this, getPropertyName, "The caption of the cancel button of the confirmation is empty");
        }

        /// <summary>
        /// Writes the confirmation as the "confirmation" object of the action, in the export's
        /// language.
        /// </summary>
        public void WritePropertiesObject(JsonWriter writer, IExportContext context)
        {
            writer.WritePropertyName("confirmation");
            writer.WriteStartObject();
            writer.WriteProperty("question", Question?.Get(context.LanguageCode) ?? "");
            writer.WriteProperty("proceed", ProceedButtonCaption?.Get(context.LanguageCode) ?? "");
            writer.WriteProperty("cancel", CancelButtonCaption?.Get(context.LanguageCode) ?? "");
            writer.WriteEndObject();
        }
    }
}
