/*
 * Document object holding a template, which builds a microflow expression context for zero or more
 * expected data types passed as params.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
	public interface ITemplateContainer : IDocumentObject
	{
		IMicroflowExpressionContext CreateExpressionContext(params DataType[] expectedTypes);
	}
}
