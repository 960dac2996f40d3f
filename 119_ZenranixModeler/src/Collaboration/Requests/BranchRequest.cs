/*
 * Builds a collaboration request for one branch of a project, with the caller choosing the HTTP
 * method, the trailing path segment and the JSON body.
 */
using System;
using RestSharp;

namespace Zenranix.Modeler.Collaboration.Requests
{
    public class BranchRequest : CollaborationRequest
    {
        public long TaskId { get; set; }

        public BranchRequest(string projectId, string branchName, string branchMethod, Method method, object jsonBody)
        {
            Method = method;
            // Escaping keeps a name such as "feature/x" as one path segment, "feature%2Fx".
            RequestUri = $"projects/{projectId}/branches/{Uri.EscapeDataString(branchName)}/{branchMethod}";
            JsonBody = jsonBody;
            ExceptionMessage = $"Exception when trying to read branch '{branchName}'";
            NotOkMessage = $"Unexpected response when trying to read branch '{branchName}'";
        }
    }
}
