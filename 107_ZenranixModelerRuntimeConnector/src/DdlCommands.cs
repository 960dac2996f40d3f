using System.Collections.Generic;

namespace Zenranix.Modeler.RuntimeConnector;

/// <summary>
/// The database statements the server wants to run to create or synchronize its database.
/// </summary>
public class DdlCommands
{
	public DdlCommands(IEnumerable<string> commands)
	{
		Commands = new List<string>(commands);
	}

	public IList<string> Commands { get; }

	public int Count => Commands.Count;

	public override string ToString()
	{
		return string.Join("\r\n", Commands);
	}
}
