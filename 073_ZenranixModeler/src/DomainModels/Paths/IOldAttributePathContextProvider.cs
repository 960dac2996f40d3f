namespace Zenranix.Modeler.DomainModels.Paths
{
	using Zenranix.Common;
	using Zenranix.Modeler.Utility;
	using Utility.Trees;
	using Zenranix.Modeler.Controls.Tree;
	using Node = Zenranix.Modeler.Controls.Tree.Node;

	/// <summary>
	/// Interface IOldAttributePathContextProvider
	/// </summary>
	public interface IOldAttributePathContextProvider : Zenranix.Modeler.Projects.IHasContext
	{
		/// <summary>
		/// Gets the attribute paths node.
		/// </summary>
		/// <param name="targetPath">The target path.</param>
		/// <returns>Node.</returns>
		Result<Node> GetAttributePathsNode(AttributePath targetPath);
	}
}
