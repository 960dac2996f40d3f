/*
 * Runs once over every ChangeActionItem in storage. It passes the text of each non-null Value
 * through TextEditorUtil.ReplaceErroneousInput and parses the result back into a microflow
 * expression, which replaces the old one.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Microflows.Conversions
{
    public class ErroneousInputInActionItemExpressionsConversion : OneTimeConversionBase
    {
        public override string Name
        {
            get
            {
                return "ErroneousInputInActionItemExpressionsConversion";
            }
        }

        public override void Convert(IProject project)
        {
            foreach (Actions.ChangeActionItem cai in project.GetAllStorageObjects<Actions.ChangeActionItem>())
            {
                // Items without a value are left as they are.
                if (cai.Value is not null)
                {
                    cai.Value = Expressions.MicroflowExpression.FromString(Modeler.Utility.Expressions.TextEditorUtil.ReplaceErroneousInput(cai.Value.ToString()));
                }
            }
        }
    }
}
