namespace Zenranix.Modeler.Common
{
	/// <summary>
	/// What an editor hands the connector pane for the current selection (for example the tree of
	/// nodes that can be connected, or the reason there is nothing to show). Each kind of data is its
	/// own class; the connector content provider for that class shows it.
	/// </summary>
	public interface IConnectorData
	{
	}
}
