namespace Zenranix.StudioPro.ExtensionsAPI.Model;

/// <summary>
/// Groups changes to the model into one undoable step. Disposing it without Commit rolls back.
/// </summary>
public interface ITransaction : IDisposable
{
    void Commit();
    void Rollback();
}
