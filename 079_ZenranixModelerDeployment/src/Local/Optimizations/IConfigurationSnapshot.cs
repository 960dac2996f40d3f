
/*
 * A snapshot kind that adds one flag telling whether the configuration changed.
 */
namespace Zenranix.Modeler.Deployment.Local.Optimizations {
	internal interface IConfigurationSnapshot: ISnapshot {
		bool ConfigurationChanged { get; }
	}
}
