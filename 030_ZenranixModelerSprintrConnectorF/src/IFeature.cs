namespace Zenranix.Modeler.SprintrConnector.Features
{
    /// <summary>
    /// A feature the Developer Portal switches on or off per app (made by an ISprintrFeatureParser
    /// from the portal's feature flag of the same name).
    /// </summary>
    public interface IFeature
    {
    }
}
