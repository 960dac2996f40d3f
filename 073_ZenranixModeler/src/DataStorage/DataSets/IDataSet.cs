using System.Collections.Generic;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.DataStorage.DataSets
{
	/// <summary>
	/// Represents the interface from a data set to be used outside the DataStorage library.
	/// </summary>
	public interface IDataSet : INamedDocument
	{
		/// <summary>
		/// Gets or sets the IDataSetSource for this data set.
		/// </summary>
		IDataSetSource Source { get; set; }

		/// <summary>
		/// Retrieves the Parameters of this data set.
		/// </summary>
		IList<IDataSetParameter> Parameters { get; }

		/// <summary>
		///	Retrieves the list of column names of this data set. Used in Design Properties
		/// </summary>
		/// <returns>A list of column names</returns>
		List<string> GetColumnNames();

		/// <summary>
		/// Gets the identifier of this data set.
		/// </summary>
		DataSetIdentifier Identifier { get; }

		/// <summary>
		/// Finds a data set parameter by name, which is used in calls to the query that populates data.
		/// </summary>
		/// <param name="name">The name of the parameter.</param>
		/// <returns>The parameter or null.</returns>
		IDataSetParameter FindParameter(string name);
	}
}
