/*
 * Action held in an ActionActivity: exposes its container, image and scope variables, finds its
 * microflow, and builds an expression context. CreateExpressionContext takes expected DataTypes as
 * params, so zero or more may be passed.
 */
namespace Zenranix.Modeler.Microflows.Actions
{
	using System.Collections.Generic;
	using System.Drawing;
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.Projects;
	using Zenranix.Modeler.Core;
	using Expressions;

	public interface IMicroflowAction : IDocumentObject
	{
		ActionActivity Container { get; }
		Image Image { get; }

		IList<Variable> ScopeVariables { get; }

		MicroflowBase GetMicroflow();
		IMicroflowExpressionContext CreateExpressionContext(params DataType[] expectedTypes);
	}
}
