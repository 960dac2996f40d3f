/*
 * Builds the analytics event that reports a deployment's web app as ready. Its only payload is the
 * deployment id, taken from DeploymentIdentifier.ID at construction.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Deployment.Events;

public class WebAppReadyAnalyticsEvent: IAnalyticsEvent
{
    public string EventType => "WEB_APP_READY";

    private string DeploymentId { get; }

    public WebAppReadyAnalyticsEvent(DeploymentIdentifier deploymentId)
    {
        DeploymentId = deploymentId.ID;
    }

    public Dictionary<string, string> ToDictionary()
    {
        return new Dictionary<string, string>
        {
            { "deployment_id", DeploymentId }
        };
    }
}
