/*
 * Holds a form element together with its export ID. Both values are set once, in the constructor.
 */
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Exporter.WidgetIterator
{
	internal class IdentifiedFormElement
	{
		public IdentifiedFormElement(IFormsElement formElement, string id)
		{
			FormElement = formElement;
			Id = id;
		}

		public IFormsElement FormElement { get; private set; }

		public string Id { get; private set; }
	}
}
