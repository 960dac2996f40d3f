/*
 * Turns a loaded MSD file into an Msd object according to its version number. Version 0 reads
 * metadata and WSDL, and version 1 also reads the domain model. Any other version is logged and
 * gives null, which callers must handle.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration
{
	public class MsdParser
	{
		public Msd Parse(IMsdFile msdFile)
		{
			switch (msdFile.Version)
			{
				case 0:
					return this.ParseVersion0(msdFile);
				case 1:
					return this.ParseVersion1(msdFile);
				default:
                    Log.Info("The loaded msd is version {0} which is not supported by the current modeler.", msdFile.Version);
					return null;
			}
		}

		private Msd ParseVersion0(IMsdFile msdFile)
		{
			Msd msd = new Msd(0);
			var metadatajson = msdFile.FileContents["metadata.json"];

			var wsdl = msdFile.FileContents["wsdl.wsdl"];
			msd.Version = msdFile.Version;

			msd.Metadata = MsdMetadata.FromJsonString(metadatajson);
			msd.WsdlString = wsdl;

			return msd;
		}

		private Msd ParseVersion1(IMsdFile msdFile)
		{
			Msd msd = new Msd(1);
			string metadatajson = msdFile.FileContents["metadata.json"];
			// This domain model entry is the only difference between version 1 and version 0
			// packages.
			string domainModeljson = msdFile.FileContents["domainmodel.json"];
			string wsdl = msdFile.FileContents["wsdl.wsdl"];
			msd.Version = msdFile.Version;

			msd.Metadata = MsdMetadata.FromJsonString(metadatajson);
			msd.DomainModel = MsdDomainModel.FromJsonString(domainModeljson);
			msd.WsdlString = wsdl;

			return msd;
		}

	}
}
