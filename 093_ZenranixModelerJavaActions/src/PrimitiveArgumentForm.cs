/*
 * Dialog for one primitive template argument: a combo box sets the argument's type and an
 * expression editor edits its expression. The expression context comes from a lambda that reads
 * the argument's current type whenever it is invoked. A type chosen in the combo box is therefore
 * reflected the next time the context is requested.
 */
using Zenranix.Modeler.Internationalization;
using System;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions
{
    internal class PrimitiveArgumentForm : DefaultFormSpec
    {
        private readonly PrimitiveTypedTemplateArgument primitiveTypedTemplateArgument;
        private readonly MicroflowExpressionFormPart microflowExpressionFormPart;

        public PrimitiveArgumentForm(TypedTemplate typedTemplate, PrimitiveTypedTemplateArgument primitiveTypedTemplateArgument)
        {
            this.primitiveTypedTemplateArgument = primitiveTypedTemplateArgument;
            // The pointer reads and writes the argument's Expression directly rather than keeping
            // a copy in the form.
            microflowExpressionFormPart = new MicroflowExpressionFormPart(() => typedTemplate.CreateExpressionContext(primitiveTypedTemplateArgument.Type.ToDataType()),
                PointerUtil.New(() => primitiveTypedTemplateArgument.Expression, v => { primitiveTypedTemplateArgument.Expression = v; }));
        }

        public override string Title => "Edit parameter";

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            grp.AddComboBoxEnum<TypedTemplateArgumentType>("Parameter type")
                .Get(() => primitiveTypedTemplateArgument.Type)
                .Set(v => primitiveTypedTemplateArgument.Type = v);

            microflowExpressionFormPart.CollectControls(grp, 250);
        }

        public override bool OnOKPressed()
        {
            // Lets the expression part act on OK before the base result is returned. The
            // expression part's own result is not used.
            microflowExpressionFormPart.OnOKPressed();
            return base.OnOKPressed();
        }
    }
}
