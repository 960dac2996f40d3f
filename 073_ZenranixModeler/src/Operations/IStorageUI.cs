using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Operations;

/// <summary>
/// Provides storage operations that are enriched with presentation logic (caption, exception handling, messages)
/// </summary>
public interface IStorageUI
{
	/// <summary>
	/// raiseEvents defaults to true; pass false to save without raising events.
	/// </summary>
	void SaveUnit(IProject project, IStorageUnit unit, IProgressInfo info = null, bool raiseEvents = true);

	void DeleteUnit(IProject project, IStorageUnit root, IProgressInfo info = null);

	/// <summary>
	/// Both the old and the new unit are passed; info may stay null.
	/// </summary>
	void ReplaceUnit(IProject project, IStorageUnit oldUnit, IStorageUnit newUnit, IProgressInfo info = null);

	void DiscardChanges(IDocument document);
}
