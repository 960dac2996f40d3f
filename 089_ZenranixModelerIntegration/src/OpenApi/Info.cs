/*
 * Holds an API's title, description and version text.
 */
namespace Zenranix.Modeler.Integration.OpenApi;

public class Info
{
	public string Title { get; set; }

	public string Description { get; set; }

	public string Version { get; set; }
}
