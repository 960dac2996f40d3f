namespace Zenranix.DataImporter.Implementations.Exceptions
{
    /// <summary>
    /// Raised when an entity from a template cannot be saved into the domain model.
    /// </summary>
    public class MxSaveEntityException : MxException
    {
        public MxSaveEntityException(string message) : base(message)
        {
        }
    }
}
