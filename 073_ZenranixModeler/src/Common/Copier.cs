using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Common
{
	/// <summary>
	/// Service wrapper over Replicator.MakeCopy, so callers can depend on ICopier instead.
	/// </summary>
	[Utility.Service]
	internal class Copier: ICopier
	{
		/// <summary>
		/// Makes a copy of the source object.
		/// </summary>
		public T MakeCopy<T>(T src, IStorageObject dstContainer) where T : IStorageObject, IUndoManagerProvider
		{
			return Replicator.MakeCopy(src, dstContainer);
		}
	}
}
