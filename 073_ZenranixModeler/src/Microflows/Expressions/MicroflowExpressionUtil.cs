using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Microflows.Expressions
{
	public static class MicroflowExpressionUtil
	{
		/// <summary>
		/// Copies by re-parsing the text, so the copy has new tokens and no context until
		/// PostProcess is called.
		/// </summary>
		public static MicroflowExpression Copy(this MicroflowExpression expression)
		{
			return MicroflowExpression.FromString(expression.ToString());
		}

		/// <summary>
		/// Every expression that is set on the object or on the objects under it, with the object
		/// that holds it and a setter that replaces it there. Unset expression properties are
		/// left out.
		/// </summary>
		public static IEnumerable<(IDocumentObject Container, MicroflowExpression Expression, Action<MicroflowExpression> Setter)> GetAllExpressions(this IDocumentObject obj)
		{
			return StorageUtil.GetPrimitiveProperties<MicroflowExpression>(obj)
				.Select(pointer => (Container: (IDocumentObject)pointer.StorageObject, Expression: pointer.Get(), Setter: (Action<MicroflowExpression>)pointer.Set))
				.Where(expression => expression.Expression != null)
				.ToList();
		}
	}
}
