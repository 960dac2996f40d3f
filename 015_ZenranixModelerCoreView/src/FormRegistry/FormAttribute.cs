/*
 * Class-only attribute, not inherited by subclasses, that stores the element type given to its
 * constructor and exposes it through ElementType.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.Core.View.FormRegistry
{
	[MeansImplicitUse]
	[System.AttributeUsage(System.AttributeTargets.Class, Inherited = false)]
	public class FormAttribute : System.Attribute
	{
		public System.Type ElementType
		{
			get;
		}

		public FormAttribute(System.Type elementType)
		{
			this.ElementType = elementType;
		}
	}
}
