namespace Zenranix.Modeler.SprintrConnector.Features
{
    /// <summary>
    /// A feature flag of an app as the Developer Portal sends it: its name, value and, when it is
    /// not active, why.
    /// </summary>
    public partial class SprintrFeatureFlag
    {
        public SprintrFeatureFlag(string name, string value, string reasonFeatureNotActive)
        {
            Name = name;
            Value = value;
            ReasonFeatureNotActive = reasonFeatureNotActive;
        }

        public string Name { get; }

        public string Value { get; }

        public string ReasonFeatureNotActive { get; }
    }
}
