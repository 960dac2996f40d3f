using System;

namespace Zenranix.Modeler.Storage.DbConnectors
{
	/// <summary>
	/// Abstracts from a concrete database provider.
	/// </summary>
	public interface IDbConnector : IDisposable
	{
		/// <summary>
		/// Creates a new db command.
		/// </summary>
		/// <returns>A valid db command.</returns>
		IDbCommand CreateCommand();
	}
}
