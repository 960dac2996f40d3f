/*
 * Exposes a FileChanged event and lets callers raise it for a given document, so any subscribers
 * are notified.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using System;

namespace Zenranix.Modeler.JavaScriptActions
{
	[Service]
	internal class DocumentActionResourceManager : IDocumentResourceManager
	{
		public event Action<IDocument>? FileChanged;

		public void RaiseFileChanged(IDocument document)
		{
			FileChanged?.Invoke(document);
		}
	}
}
