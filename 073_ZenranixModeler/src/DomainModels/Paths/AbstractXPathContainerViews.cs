using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts.Translation;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.Structures;

namespace Zenranix.Modeler.DomainModels.Paths
{
    /// <summary>
    /// A model element that owns one AttributePath, which can be replaced through the setter.
    /// </summary>
    public interface IAttributePathContainer : IDocumentObject, IHasContext, IElement
    {
        AttributePath AttributePath { get; set; }
    }

    /// <summary>
    /// View side of the container. It is both a connector target and a drag-drop target.
    /// </summary>
    public interface IAttributePathContainerView : IConnectorTarget, IDragDropTarget
    {
        IAttributePathContainer Element { get; }
    }

    /// <summary>
    /// Implementing this interface on an attribute path container view is a sign that the old way of constructing the attribute path tree should be used.
    /// This is because the context of the old way was in fact the view object instead of the container itself, so implementing this interface is a way to maintain the old behaviour
    /// </summary>
    public interface IOldAttributePathContextProvider : IHasContext
    {
        /// <summary>
        /// Returns a Result, so building the tree can fail with a cause instead of yielding a node.
        /// </summary>
        Result<Node> GetAttributePathsNode(AttributePath targetPath);
    }
}
