using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Git
{
    public interface IGitSignatureProvider
    {
        /// <summary>
        ///     Returns an authorship signature using the global (or system) user.name and user.email settings 
        ///     combined with the local time and timezone when this method is called. 
        /// </summary>
        /// <returns>A Signature in the form of "user.name &lt;user.email&gt; UnixTimestamp Timezone", UTC time when the method is called.</returns>
        Result<GitSignature, VersionControlError> RetrieveCurrentUserSignature(string repositoryDirectory = "");
        /// <summary>
        /// Succeeds only when a user name and email are set; nothing is returned beyond that.
        /// </summary>
        Result<Nothing, VersionControlError> CheckUserSignatureExists(string repositoryDirectory = "");
    }
}
