/*
 * Modal properties spec tied to one document object, set once in the constructor. Its title is the
 * object's type and name, put into title case.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common.Editors {
	public abstract class DocumentObjectModalPropertiesSpec<T> : DefaultModalPropertiesSpec where T : IDocumentObject {
		protected T Element { get; private set; }
		
		protected DocumentObjectModalPropertiesSpec(T element) {
			Element = element;
		}

		public override string Title {
			get {
				return StringUtil.TitleCase(Description.TypeAndName(Element));
			}
		}
	}


}
