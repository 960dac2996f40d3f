/*
 * Document object that holds a range: it builds a microflow expression context for any number of
 * expected DataTypes, passed as params, and reports UseOffset.
 */
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
	public interface IRangeContainer : IDocumentObject
	{
		IMicroflowExpressionContext CreateExpressionContext(params DataType[] expectedTypes);
		bool UseOffset { get; }
	}
}
