/*
 * Describes one API operation. Tags and Responses are get-only and start empty, so they are filled
 * in place. Parameters and Consumes stay null until assigned.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration.OpenApi;

public class Operation
{
	public List<string> Tags { get; } = new List<string>();

	public string Summary { get; set; }

	public string Description { get; set; }

	public List<Parameter> Parameters { get; set; }

	public Responses Responses { get; } = new Responses();

	public bool? Deprecated { get; set; }

	public List<string> Consumes { get; set; }
}
