/*
 * Holds an error code and message in two string properties backed by plain fields, which stay null
 * until set. The UsedImplicitly marks on the class and setters tell analysis tools that they are
 * used through reflection rather than direct calls.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.RepositoryService
{
    [UsedImplicitly]
    public class ErrorResponse
    {
        private string errorCode;
        private string errorMessage;

        [PublicAPI]
        public string ErrorCode
        {
            get
            {
                return errorCode;
            }

            [UsedImplicitly]
            set
            {
                errorCode = value;
            }
        }

        [PublicAPI]
        public string ErrorMessage
        {
            get
            {
                return errorMessage;
            }

            [UsedImplicitly]
            set
            {
                errorMessage = value;
            }
        }
    }
}
