/*
 * Describes a REST call on one branch of a project.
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
            this.Method = method;
            // The branch name is escaped because it forms one path segment. For example, project
            // p, branch "a/b" and method "read" give projects/p/branches/a%2Fb/read.
            this.RequestUri = $"projects/{projectId}/branches/{Uri.EscapeDataString(branchName)}/{branchMethod}";
            this.JsonBody = jsonBody;
            this.ExceptionMessage = $"Exception when trying to read branch \'{branchName}\'";
            this.NotOkMessage = $"Unexpected response when trying to read branch \'{branchName}\'";
        }
    }
}
