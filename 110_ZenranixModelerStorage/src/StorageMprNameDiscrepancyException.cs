/*
 * Storage exception for an MPR file whose existing contents name a different MPR file, with
 * separate messages for opening and for creating.
 */
using System.IO;

namespace Zenranix.Modeler.Storage;

public class StorageMprNameDiscrepancyException : StorageException
{
	const string CREATE_MPR_MESSAGE = "Cannot create a new MPR file {0} in {1}, as there are existing MPR contents referring to MPR file '{2}'";
	const string OPEN_MPR_MESSAGE = "Cannot open MPR file {0} in {1}, as the existing MPR contents refer to MPR file '{2}'";

	public StorageMprNameDiscrepancyException(string mprFilePath, string contentsMprFileName, bool whileCreatingMpr)
		: base(CreateMessage(mprFilePath, contentsMprFileName, whileCreatingMpr))
	{
	}

	private static string CreateMessage(string mprFilePath, string contentsMprFileName, bool whileCreatingMpr)
	{
		// Both messages take the file name, its folder and the name found in the contents. For
		// example, opening "dir/a.mpr" with contents naming "b.mpr" gives "Cannot open MPR file
		// a.mpr in dir, as the existing MPR contents refer to MPR file 'b.mpr'".
		return !whileCreatingMpr
			? string.Format(OPEN_MPR_MESSAGE, Path.GetFileName(mprFilePath), Path.GetDirectoryName(mprFilePath), contentsMprFileName)
			: string.Format(CREATE_MPR_MESSAGE, Path.GetFileName(mprFilePath), Path.GetDirectoryName(mprFilePath), contentsMprFileName);
	}
}
