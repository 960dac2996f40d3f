namespace Zenranix.Modeler.Utility
{
    public static class NewResult
    {
        /// <returns> An OkResult object that evaluates to a Result object that represents a successful result.</returns>
        public static OkResult<T> Ok<T>(T okValue)
        {
            return new OkResult<T>(okValue);
        }
        
        /// <returns> An OkResult object that carries no value.</returns>
        public static OkResult<Nothing> Ok()
        {
            return new OkResult<Nothing>();
        }

        /// <returns> An ErrorResult object that evaluates to a Result object that represents an error result.</returns>
        public static ErrorResult<E> Error<E>(E errorValue)
        {
            return new ErrorResult<E>(errorValue);
        }
    }
}
