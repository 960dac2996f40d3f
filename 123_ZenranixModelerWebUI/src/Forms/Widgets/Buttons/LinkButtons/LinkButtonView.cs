/*
 * Designer view for a link button. It opens a LinkButtonForm as its properties dialog and, through
 * the old attribute-path context interface, supplies the project and the attribute tree the
 * address can be picked from.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Node = Zenranix.Modeler.Controls.Tree.Node;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.LinkButtons
{
    public class LinkButtonView : ButtonView<LinkButton>, IOldAttributePathContextProvider
    {
        public LinkButtonView(IFormsContainerView container, LinkButton widget) : base(container, widget)
        {}

        protected override IDocumentObjectForm GetPropertiesFormObject()
        {
            return new LinkButtonForm(this);
        }

        /// <summary>
        /// The attributes the address can come from: the button's attribute path config, from the
        /// enclosing entity.
        /// </summary>
        public Result<Node> GetAttributePathsNode(AttributePath targetPath)
        {
            // The cast throws if the element doesn't implement IAttributePathContextProvider.
            // Without a context entity the result is a failure message instead of a tree. The
            // targetPath is passed to BuildTree unchanged.
            var provider = (IAttributePathContextProvider)Element;
            var entity = provider.ContextEntity;
            if (entity == null)
                return Result.Failure<Node>("The link button is not inside a data container.");
            return Result.Success(provider.AttributePathConfig.BuildTree(entity, true, targetPath));
        }

        public Zenranix.Modeler.Core.IProject GetProject()
        {
            return Element.GetProject();
        }
    }
}
