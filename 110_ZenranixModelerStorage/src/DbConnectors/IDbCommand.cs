using System;
using System.Data;

namespace Zenranix.Modeler.Storage.DbConnectors
{
	/// <summary>
	/// Basic generic interface for querying a database.
	/// </summary>
	public interface IDbCommand : IDisposable
	{
		/// <summary>
		/// Gets or sets the query.
		/// </summary>
		string CommandText { get; set; }

		/// <summary>
		/// Command timeout, in the unit the underlying provider uses.
		/// </summary>
		int CommandTimeout { get; set; }

		/// <summary>
		/// Add a parameter to the query. The key can be used in the query after decorating it with
		/// a marker.
		/// </summary>
		/// <param name="key">The key (may not be null).</param>
		/// <param name="value">The value (a valid type for a db element).</param>
		/// <param name="parameterType">Type of the parameter.</param>
		void AddParameter(string key, object value, DbCommandParameterType? parameterType = null);

		/// <summary>
		/// Executes the query and returns a reader.
		/// </summary>
		/// <returns>Reader for iterating over the results of the query.</returns>
		IDataReader ExecuteReader();

		/// <summary>
		/// Executes the query and returns the value of the first cell.
		/// </summary>
		/// <returns>The selected value.</returns>
		object ExecuteScalar();

		/// <summary>
		/// Executes the query without returning a result.
		/// </summary>
		void ExecuteNonQuery();
	}
}
