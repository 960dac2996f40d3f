/*
 * Client-side contract for the cloud build service: credentials are set or cleared, apps are
 * queried, deployment packages are requested and their job IDs are polled for status.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.CloudConnector
{
    public interface ICloudService
    {
        void SetMxIDLoginData(string userName, string password);
        void ResetMxIDLoginData();
        bool CanBuildZenranixVersion(string zenranixVersion);
        IApp GetApp(string applicationID);
        List<IApp> GetApps();
        string BuildDeploymentPackage(string applicationID, string branch, Int64 revision, Int64 tagMajor, Int64 tagMinor, Int64 tagPatch, string tagMessage);
        IBuildJob GetBuildJobStatus(string jobID);
    }
}
