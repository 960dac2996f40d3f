using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.MicroflowActions.CloseFormActions
{
    /// <summary>
    /// The microflow activity that closes pages in the client; NumberOfPagesToClose is an integer
    /// expression, unset meaning one page (see ClosePageUtil for the options the form offers).
    /// </summary>
    [ModelClass("Microflows", "CloseFormAction", SdkName = "Microflows$ClosePageAction")]
    [AllowedFlows(AllowedIn.Microflows)]
    public sealed class CloseFormAction : MicroflowAction, IUseVariable
    {
        private readonly UndoAware<MicroflowExpression> _numberOfPagesToClose;

        public CloseFormAction(ActionActivity container) : base(container)
        {
            _numberOfPagesToClose = new UndoAware<MicroflowExpression>(this, null);
        }

        public override bool HasClientSideEffect => true;

        [ModelProperty("NumberOfPagesToClose", RetentionType.Containment, SdkName = "numberOfPagesToClose", Optional = true)]
        public MicroflowExpression NumberOfPagesToClose
        {
            get => _numberOfPagesToClose.Value;
            set => _numberOfPagesToClose.Value = value;
        }

        /// <summary>
        /// The context the number of pages is written in: an integer expression over the variables
        /// in scope.
        /// </summary>
        public IMicroflowExpressionContext CreateExpressionContext()
        {
            return CreateExpressionContext(DataType.Integer);
        }

        public override void Postprocess()
        {
            base.Postprocess();
            NumberOfPagesToClose?.PostProcess(CreateExpressionContext());
        }

        public void RenameVariable(string oldName, string newName)
        {
            NumberOfPagesToClose = NumberOfPagesToClose?.RenameVariable(oldName, newName);
        }

        public IList<string> GetUsedVariables()
        {
            var result = new List<string>();
            if (NumberOfPagesToClose != null)
                result.AddRange(NumberOfPagesToClose.GetReferredVariables());
            return result;
        }

        public override string GetCaption()
        {
            return "Close page";
        }

        public override string GetHelpPageName()
        {
            return "close-page";
        }
    }
}
