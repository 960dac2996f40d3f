namespace Zenranix.Modeler.RuntimeConnector
{
    /// <summary>
    /// Plain settable flags. Nothing here keeps them consistent with each other, for example
    /// RuntimeIsLaunched against RuntimeIsLaunchingOrLaunched.
    /// </summary>
    public class RuntimeFlags
    {
        public bool CanStartProjectBuild { get; set; }
        public bool CanRestartProjectBuild { get; set; }
        public bool RuntimeIsLaunchingOrLaunched { get; set; }
        public bool RuntimeIsLaunched { get; set; }
        public bool CanStartDatabaseViewer { get; set; }
    }
}
