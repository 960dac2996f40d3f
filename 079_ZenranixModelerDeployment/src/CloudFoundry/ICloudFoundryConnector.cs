/*
 * Contract for Cloud Foundry operations: logging in to an API endpoint to obtain an environment,
 * creating an app from an MDA file in a given organization, space and domain, and pushing an MDA
 * file. Each operation returns a Result, and passwords are passed as SecureString.
 */
using System.Security;
using Zenranix.Modeler.Deployment.Cloud;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Deployment.CloudFoundry
{
    public interface ICloudFoundryConnector
    {
        Result Push(string mdaFilePath);

        Result<CloudFoundryEnvironment> Login(string apiEndpoint, string userName, SecureString password);
        Result Create(
            string userName,
            SecureString password,
            string apiEndpoint,
            string organization,
            string space,
            string domain,
            string appName,
            string buildpack,
            string mdaFilePath
        );
    }
}
