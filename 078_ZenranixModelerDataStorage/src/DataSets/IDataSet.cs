/*
 * Contract for a data set document: where its data comes from, and its parameters.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.DataStorage.DataSets
{
	public interface IDataSet : INamedDocument, IHasContext
	{
		DataSetSource Source { get; }

		IEnumerable<DataSetParameter> Parameters { get; }
	}
}
