/*
 * Immutable focus request for opening a document. Note that default(FocusInfo) has OpenPopups
 * false, while the constructor defaults it to true.
 */
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Common
{
	public readonly struct FocusInfo
	{
		public FocusInfo(object? element, bool openPopups = true, bool newDocument = false)
		{
			Element = element;
			OpenPopups = openPopups;
			NewDocument = newDocument;
		}

		public bool HasFocusElement => Element != null;
		public bool NewDocument { get; }
		public object? Element { get; }
		public bool OpenPopups { get; }
		public static FocusInfo ForNewDocument() => new FocusInfo(null, true, newDocument: true);
	}
}
