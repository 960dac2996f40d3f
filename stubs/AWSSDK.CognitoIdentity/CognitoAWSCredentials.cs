// Stand-in for Amazon.CognitoIdentity.CognitoAWSCredentials of the AWSSDK.CognitoIdentity package
// (not served): credentials of a Cognito identity pool. It asks no identity service; it hands out
// empty anonymous credentials, so a client built with it reaches no AWS service.
using Amazon;
using Amazon.Runtime;

namespace Amazon.CognitoIdentity
{
    public class CognitoAWSCredentials : AWSCredentials
    {
        public CognitoAWSCredentials(string identityPoolId, RegionEndpoint region)
        {
            IdentityPoolId = identityPoolId;
            Region = region;
        }

        public string IdentityPoolId { get; }

        public RegionEndpoint Region { get; }

        public override ImmutableCredentials GetCredentials()
        {
            return new ImmutableCredentials(string.Empty, string.Empty, string.Empty);
        }
    }
}
