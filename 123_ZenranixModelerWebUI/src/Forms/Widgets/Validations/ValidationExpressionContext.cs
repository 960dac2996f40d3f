/*
 * Sets up the expression scope for validation rules. currentObject is typed as the container's
 * context entity, or as Unknown when there is none, and value takes the container's value data
 * type.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Validations
{
	internal class ValidationExpressionContext: ClientExpressionContext
	{
		public ValidationExpressionContext(IHasValueDataType validationsContainer):base(validationsContainer, new List<Variable>
			 {
				 new Variable("currentObject", validationsContainer.GetContextEntity() != null ? DataType.Object(validationsContainer.GetContextEntity()) : DataType.Unknown),
				 new Variable("value", validationsContainer.GetValueDataType())
			 })
		{
		}
	}
}
