/*
 * Body of a model share upload reply, filled by deserialization: Url is set on success and
 * ErrorMessage is set when the service reports an error.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Sharing.Export
{
    internal class ShareResponse
    {
        public string Url {
            get { return url; }
            [UsedImplicitly]
            set { url = value; }
        }
        private string url;

            public string ErrorMessage {
            get { return errorMessage; }
            [UsedImplicitly]
            set { errorMessage = value; }
        }
        private string errorMessage;
    }
}
