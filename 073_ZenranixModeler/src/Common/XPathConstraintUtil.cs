using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.Common
{
	public static class XPathConstraintUtil
	{
		/// <summary>
		/// Every XPath constraint that is set on the object or on the objects under it, with the
		/// object that holds it and a setter that replaces it there. Unset constraints are left
		/// out.
		/// </summary>
		public static IEnumerable<(IDocumentObject Container, XPathConstraint Constraint, Action<XPathConstraint> Setter)> GetAllXPathConstraints(this IDocumentObject obj)
		{
			return StorageUtil.GetPrimitiveProperties<XPathConstraint>(obj)
				.Select(pointer => (Container: (IDocumentObject)pointer.StorageObject, Constraint: pointer.Get(), Setter: (Action<XPathConstraint>)pointer.Set))
				.Where(constraint => constraint.Constraint != null)
				.ToList();
		}

		/// <summary>
		/// The XPath constraints that are set on the object itself, not on the objects under it,
		/// with a setter that replaces each one there.
		/// </summary>
		public static IEnumerable<(IDocumentObject Container, XPathConstraint Constraint, Action<XPathConstraint> Setter)> GetOwnXPathConstraints(this IDocumentObject obj)
		{
			return StorageUtil.GetOwnPrimitiveProperties<XPathConstraint>(obj)
				.Select(pointer => (Container: obj, Constraint: pointer.Get(), Setter: (Action<XPathConstraint>)pointer.Set))
				.Where(constraint => constraint.Constraint != null)
				.ToList();
		}
	}
}
