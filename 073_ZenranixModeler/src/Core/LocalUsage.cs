/*
 * Records one name-based reference: the object and the property that hold it, so that problems can
 * be reported at that property.
 */
using Zenranix.Modeler.Common;
namespace Zenranix.Modeler.Core
{
	public class LocalUsage
	{
		public LocalUsage(IDocumentObject origin, string propertyName, ILocalIdentifier localIdentifier)
		{
			Origin = origin;
			PropertyName = propertyName;
			LocalIdentifier = localIdentifier;
		}
		
		public IDocumentObject Origin { get; }
		public string PropertyName { get; }
		public ILocalIdentifier LocalIdentifier { get; }
	}
}
