/*
 * Names a tag and gives its description.
 */
namespace Zenranix.Modeler.Integration.OpenApi;

public class Tag
{
	public string Name { get; set; }

	public string Description { get; set; }
}
