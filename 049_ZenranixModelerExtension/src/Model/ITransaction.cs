using System;

namespace Zenranix.Modeler.Extension.Model;

/// <summary>
/// Represents a transaction that is required to change the model.
/// </summary>
/// <remarks>Should be wrapped in a using statement.</remarks>
/// <example>
///	using (var transaction = context.Model.StartTransaction("Add new folder"))
///	{
///		var newFolder = context.Model.CreateElement&lt;IFolder>();
///		newFolder.Container = context.Model.Root;
///		transaction.Commit();
///	}
/// </example>
public interface ITransaction : IDisposable
{
    /// <summary>
    /// Without Commit, a transaction that is disposed carries no guarantee that its changes are
    /// kept; see the example above.
    /// </summary>
    void Commit();
    void Rollback();
}
