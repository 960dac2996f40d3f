/*
 * Keeps the default type controls and adds a combo box for the parameter type's Grammar. The value
 * view reads that Grammar to choose the template editor's language.
 */
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.JavaActions
{
    internal class StringTemplateParameterTypeView : DefaultParameterTypeView<StringTemplateParameterType>
    {
        public StringTemplateParameterTypeView(StringTemplateParameterType parameterType) : base(parameterType)
        {
        }

        public override void CollectControls(IGroup grp, ICodeAction codeAction)
        {
            base.CollectControls(grp, codeAction);

            grp.AddComboBoxEnum<StringTemplateParameterGrammar>("Editor grammar")
                .Get(() => ParameterType.Grammar)
                .Set(v => ParameterType.Grammar = v);
        }
    }
}
