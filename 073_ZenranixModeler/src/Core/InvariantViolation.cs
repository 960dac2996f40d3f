using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core
{
	public class InvariantViolation
	{
		public IHasInvariants Object { get; private set; }
		public string Message { get; private set; }
		
		public InvariantViolation(IHasInvariants obj, string message)
		{
			Object = obj;
			Message = message;
		}

		public override string ToString()
		{
			// Try to locate the microflow/page/object from which the error originates
			var document = (Object as IDocumentObject).Apply(o => o.GetDocument());
			var objDescription = string.Format("{0}{1}", 
				Object.TypeAndName(false, true),
				(document != null && document != Object) ? string.Format(" in {0}", document.TypeAndName(true, true)) : "");
			return string.Format("{0} is invalid, because {1}.", objDescription, Message);
		}
	}
}
