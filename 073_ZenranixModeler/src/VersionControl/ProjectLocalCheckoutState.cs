/*
 * Stores the current checkout folder in the root context under "project.checkout-folder". Whenever
 * the context raises Invalidated with a project, it resets that value to the folder containing the
 * project's file; callers may also set it directly, including to null.
 */
using Zenranix.Modeler.Core.State;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl;

[Service]
class ProjectLocalCheckoutState : IProjectLocalCheckoutState
{
	private readonly IRootContext rootContext;

	/// <summary>
	/// Holds the information about the current 'checkout folder' that is now relevant.
	/// </summary>
	public ProjectLocalCheckoutState(IRootContext rootContext)
	{
		this.rootContext = rootContext;
		// The handler stays subscribed as long as the root context holds it, so every later
		// invalidation overwrites any value set by hand.
		this.rootContext.Invalidated += project => this.SetExistingCheckoutFolder(Path.GetDirectoryName(project.FilePath)!);
	}

	public string? ExistingCheckoutFolder => this.rootContext.GetOrDefault<string>("project.checkout-folder");

	public void SetExistingCheckoutFolder(string? checkoutFolder)
	{
		this.rootContext.Set("project.checkout-folder", checkoutFolder);
	}
}
