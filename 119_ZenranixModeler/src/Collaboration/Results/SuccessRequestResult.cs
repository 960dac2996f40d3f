/*
 * Success results: a plain marker type with no data, and a generic type holding the returned
 * value.
 */
namespace Zenranix.Modeler.Collaboration.Results
{
    internal class SuccessRequestResult : IRequestResult
    {
    }

    internal class SuccessRequestResult<T> : IRequestResult<T>
    {
        public T Value { get; }

        public SuccessRequestResult(T value)
        {
            Value = value;
        }
    }
}
