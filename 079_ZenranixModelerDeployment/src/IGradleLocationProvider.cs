/*
 * Supplies the Gradle executable path and extra command-line arguments for Gradle.
 */
namespace Zenranix.Modeler.Deployment
{
    public interface IGradleLocationProvider
	{
		string GradleExePath { get; }
		string ExtraGradleArguments { get; }
	}
}
