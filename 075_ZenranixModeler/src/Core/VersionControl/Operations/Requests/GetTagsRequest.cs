/*
 * Input for listing tags. The project directory is optional and is held as an Option that may be
 * empty.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Requests
{
    public class GetTagsRequest
    {
        public GetTagsRequest(Option<string> projectDirectoryOption)
        {
            ProjectDirectoryOption = projectDirectoryOption;
        }

        public Option<string> ProjectDirectoryOption { get; }
    }
}
