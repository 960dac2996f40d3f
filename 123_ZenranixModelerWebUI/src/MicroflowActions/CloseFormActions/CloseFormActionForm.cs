/*
 * Edits a close-page microflow action. Radio buttons choose Single, Multiple or AllInStack, and
 * when the stored count maps to Multiple an expression editor with a Generate button is added.
 * Choosing a radio option turns it into expression text and writes that text into both the
 * expression part and the action, so the two agree. Pressing OK succeeds only if the expression
 * part succeeds first.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.WebUI.Util.ClosePage;
using Zenranix.Modeler.Utility;
using System.Windows.Forms;

namespace Zenranix.Modeler.WebUI.MicroflowActions.CloseFormActions
{
    public class CloseFormActionForm : MicroflowActionForm<CloseFormAction>
    {
        /// <summary>
        /// Bound through a pointer to Element.NumberOfPagesToClose, so the part reads and writes
        /// the action's value directly.
        /// </summary>
        private readonly MicroflowExpressionFormPart numberOfPagesToCloseExpressionFormPart;
        
        public bool CanCloseMultiple { get; set; }

        public CloseFormActionForm(CloseFormAction action) : base(action)
        {
            this.numberOfPagesToCloseExpressionFormPart = new MicroflowExpressionFormPart(
                Element.CreateExpressionContext,
                PointerUtil.New(() => Element.NumberOfPagesToClose, v => Element.NumberOfPagesToClose = v)
            );
        }
        
        public void ShowDialog()
        {
            // When CanCloseMultiple is false nothing is shown; otherwise the dialog runs inside a
            // transaction on Element.
            if (CanCloseMultiple)
            {
                this.ShowEtoDialogInTransaction(Element, "edit close page action");
            }
        }

        protected override void CollectActionControls(IGroup form)
        {            
            var group = form.AddGroupBox("Action");

            group.AddRadioButtons(
                    "Close pages",
                    new [] { NumberOfPagesToCloseOptions.Single, NumberOfPagesToCloseOptions.Multiple, NumberOfPagesToCloseOptions.AllInStack },
                    ClosePageUtil.NumberOfPagesToCloseOptionToLabel
                )
                .Get(() =>
                {
                    var option = ClosePageUtil.NumberOfPagesToOption(Element.NumberOfPagesToClose);
                    // The stored count can map to more states than the three buttons show: None is
                    // shown as Single and ClearHistory as AllInStack, and any other option passes
                    // through unchanged.
                    switch (option)
                    {
                        case NumberOfPagesToCloseOptions.None:
                            return NumberOfPagesToCloseOptions.Single;
                        case NumberOfPagesToCloseOptions.ClearHistory:
                            return NumberOfPagesToCloseOptions.AllInStack;
                    }

                    return option;
                })
                .Set(option =>
                {
                    // The expression part's text is updated together with the action, so the text
                    // it later commits matches the chosen option.
                    var text = ClosePageUtil.OptionToNumberOfPages(option);
                    this.numberOfPagesToCloseExpressionFormPart.SetText(text);
                    Element.NumberOfPagesToClose = MicroflowExpression.FromString(text);
                });

            // This check uses the stored value at the moment controls are collected, not the radio
            // button's live state.
            if (ClosePageUtil.NumberOfPagesToOption(Element.NumberOfPagesToClose) == NumberOfPagesToCloseOptions.Multiple)
            {
                this.CollectExpressionControls(group);
            }
        }

        private void CollectExpressionControls(IGroup group)
        {
            var table = group.AddTable();
            table.AddColumn(10, false);
            table.AddColumn(75, true)
                .AddButton("Generate...", ShowExpressionForm);
            
            this.numberOfPagesToCloseExpressionFormPart.CollectControls(group, 160);
        }
        
        private void ShowExpressionForm()
        {
            // The wizard is limited to Integer results and uses the action's expression context;
            // on OK only the part's text changes, and the action is updated when that part
            // commits.
            using (var form = new ExpressionWizardForm(Element.CreateExpressionContext(), DataType.Integer))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    this.numberOfPagesToCloseExpressionFormPart.SetText(form.Expression.ToString());
                }
            }
        }

        public override bool OnOKPressed()
        {
            // Because of the short-circuit, base.OnOKPressed is skipped whenever the expression
            // part reports failure.
            return this.numberOfPagesToCloseExpressionFormPart.OnOKPressed().Successful && base.OnOKPressed();
        }
    }
}
