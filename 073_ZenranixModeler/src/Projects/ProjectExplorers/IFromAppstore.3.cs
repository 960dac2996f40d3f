/*
 * Settable app store origin flag, ids and version for a context-bearing item.
 */
namespace Zenranix.Modeler.Projects.ProjectExplorers
{
	public interface IFromAppstore : IHasContext
	{
		bool FromAppStore { get; set; }
		string AppStoreGuid { get; set; }
		string AppStoreVersionGuid { get; set; }
		string AppStoreVersion { get; set; }
	}
}
