/*
 * Contract for updating file-system content when a storage unit is duplicated from another.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Common
{
	public interface IFileContentDuplicater
	{
		void UpdateFileSystemForDuplicate(IStorageUnit original, IStorageUnit duplicate);
	}
}
