namespace Zenranix.Modeler.Collaboration.Results
{
    /// <summary>
    /// Outcome of a collaboration service request that carries no value. The outcome kinds
    /// (success, error, failure, service unavailable) are told apart by the checks in
    /// <see cref="RequestResult"/>.
    /// </summary>
    public interface IRequestResult
    {
    }

    /// <summary>
    /// Outcome of a collaboration service request that carries a value of type
    /// <typeparamref name="T"/> when it succeeds.
    /// </summary>
    public interface IRequestResult<T>
    {
    }
}
