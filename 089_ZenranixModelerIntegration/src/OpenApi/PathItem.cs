/*
 * Holds the operations under one URL path, one property per HTTP method. Methods that are not
 * assigned stay null.
 */
namespace Zenranix.Modeler.Integration.OpenApi;

public class PathItem
{
	public Operation Get { get; set; }

	public Operation Put { get; set; }

	public Operation Post { get; set; }

	public Operation Delete { get; set; }

	public Operation Patch { get; set; }

	public Operation Head { get; set; }

	public Operation Options { get; set; }
}
