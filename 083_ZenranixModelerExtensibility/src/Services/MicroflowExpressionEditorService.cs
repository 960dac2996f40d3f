using System.Windows.Forms;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;
using Zenranix.StudioPro.ExtensionsAPI.UI.Microflows;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;
using Emd = Zenranix.StudioPro.ExtensionsAPI.Model.MicroflowExpressions;
using Ide = Zenranix.Modeler.Microflows.Expressions;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// Edits a microflow expression of an extension in the IDE's expression editor, in the context
    /// its microflow action made (the variables in scope there and the types expected).
    /// </summary>
    [Service]
    public class MicroflowExpressionEditorService : IMicroflowExpressionEditorService
    {
        /// <summary>
        /// The editor's OK gives the edited expression (none for a blank text); Cancel changes nothing.
        /// </summary>
        public EditMicroflowExpressionResult ShowExpressionEditor(string title, Emd.IMicroflowExpression expression, IMicroflowExpressionContext expressionContext)
        {
            using var form = new EditExpressionForm(title, ((ExpressionContext)expressionContext).Context,
                expression == null ? null : Ide.MicroflowExpression.FromString(expression.Text));
            if (form.ShowDialog() != DialogResult.OK)
            {
                return new EditMicroflowExpressionResult(true, null);
            }

            return new EditMicroflowExpressionResult(false, form.Expression == null ? null : new MicroflowExpressionService.MicroflowExpression(form.Expression, null));
        }

        /// <summary>
        /// The IDE's context of an expression as extensions hold it (what IMicroflowAction.CreateExpressionContext gives them).
        /// </summary>
        internal sealed class ExpressionContext : IMicroflowExpressionContext
        {
            public ExpressionContext(Ide.IMicroflowExpressionContext context)
            {
                Context = context;
            }

            public Ide.IMicroflowExpressionContext Context { get; }
        }
    }
}
