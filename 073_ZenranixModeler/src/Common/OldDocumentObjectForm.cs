/*
 * Base form for editing one document object; the protected constructor stores the object in
 * Element, and the attribute points to DocumentObjectForm as its replacement.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Common
{
	[OldStyle("Use DocumentObjectForm instead.")]
	public class OldDocumentObjectForm<TObj> : FormObject where TObj : IDocumentObject
	{
		protected OldDocumentObjectForm(TObj obj)
		{
			this.Element = obj;
		}

		public TObj Element { get; private set; }
	}
}
