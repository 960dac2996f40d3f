using System.IO;

using Zenranix.Common;
namespace Zenranix.Modeler.Utility
{
	public static class BinaryFileTypeUtil
	{
		/* MS-DOS' PE graciously gives us the location of the PE header in the file.
		 * http://www.microsoft.com/msdownload/platformsdk/pecoffdocs.zip 
		 */
		private const ushort IMAGE_FILE_MACHINE_AMD64 = 0x8664;
		private const ushort IMAGE_FILE_MACHINE_I386 = 0x14c;
		private const ushort MZ_IMAGE = 0x5a4d;
		private const long PE_POINTER_OFFSET = 0x3c;
		private const long MACHINE_OFFSET = 4;

		public static BinaryType GetBinaryType(string filePath)
		{
			using (Stream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
			{
				var reader = new BinaryReader(fs);
				// Check if this is really a DOS thingy.
				if (reader.ReadUInt16() != MZ_IMAGE)
				{
					return BinaryType.UNKNOWN;
				}

				fs.Position = PE_POINTER_OFFSET;
				uint peHeader = reader.ReadUInt32();
				// A file shorter than the stored offset makes the next read throw
				// EndOfStreamException rather than return UNKNOWN.
				fs.Position = peHeader + MACHINE_OFFSET;
				switch (reader.ReadUInt16())
				{
					case IMAGE_FILE_MACHINE_I386: return BinaryType.BINARY_32BIT;
					case IMAGE_FILE_MACHINE_AMD64: return BinaryType.BINARY_64BIT;
					default: return BinaryType.UNKNOWN;
				}
			}
		}
	}

}
