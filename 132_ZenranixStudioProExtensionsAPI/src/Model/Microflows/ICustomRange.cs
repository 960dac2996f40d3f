/*
 * Extends IRange with two microflow expressions, one giving a limit and one giving an offset.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model.MicroflowExpressions;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows
{
	public interface ICustomRange : IRange
	{
		IMicroflowExpression LimitExpression { get; set; }
		IMicroflowExpression OffsetExpression { get; set; }
	}
}
