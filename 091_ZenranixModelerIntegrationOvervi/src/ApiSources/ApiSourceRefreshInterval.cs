/*
 * Hidden command-line option that takes a value; GetRefreshInterval reads it as a whole number of
 * seconds, at least 30.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.IntegrationOverview.ApiSources;

[Service]
public class ApiSourceRefreshInterval : IOptionDefinition
{
    public string Name => "api-source-update-interval";
    public string Description => "Configure the API source cache update interval for testing purposes";
    public bool TakesValue => true;
    public bool IsHidden => true;
}
