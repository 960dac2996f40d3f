/*
 * Routes an edit request to the first injected provider whose object type equals the object's
 * exact runtime type; when none matches, the call does nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
	[Service]
	internal class DocumentObjectViewManager : IDocumentObjectViewManager
	{
		private readonly IEnumerable<IDocumentObjectViewProvider> providers;

		public DocumentObjectViewManager(IEnumerable<IDocumentObjectViewProvider> providers)
		{
			this.providers = providers;
		}

		public void Edit(IDocumentObject documentedObject)
		{
			IDocumentObjectViewProvider provider =
				providers.FirstOrDefault(x => x.DocumentObjectType == documentedObject.GetType());
			provider?.Edit(documentedObject);
		}
	}
}
