/*
 * Post-processed document object that holds an expression for the number of pages to close and can
 * create a page expression context.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.WebUI.Forms.Common.Expressions;

namespace Zenranix.Modeler.WebUI.Forms.Actions {
    public interface ICanClosePages : IPostprocess, IDocumentObject {
        PageExpressionContext CreateExpressionContext();

        MicroflowExpression NumberOfPagesToClose { get; set; }
    }
}
