/*
 * Abstract base for the sources that fill a data set. Each subclass supplies its own column names
 * and its own checks, and all of them share the data set as their container and the same help page
 * name.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.ModelSDK.Structures;
using System.Collections.Generic;

namespace Zenranix.Modeler.DataStorage.DataSets
{
	[ModelClass("DataSets", "DataSetSource", SdkName = "DataSets$DataSetSource")]
	public abstract class DataSetSource : DocumentObject<IDataSet>, IDataSetSource
	{
		public abstract List<string> GetColumnNames();

		public abstract void Check(IProblems problems);

		protected DataSetSource(IDataSet container) : base(container)
		{
		}

		public override string GetHelpPageName()
		{
			return "data-sets";
		}
	}
}
