using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.ModelSDK.Client;
using Node = Zenranix.Modeler.Controls.Tree.Node;

namespace Zenranix.Modeler.WebUI
{
    /// <summary>
    /// The documents the page editor offers as targets: what an action button, a menu item or a
    /// home page can point at, as connector nodes, drop checks and selector dialogs.
    /// </summary>
    public static class SelectorUtil
    {
        /// <summary>
        /// Pages, microflows and nanoflows: the documents a dropped object turns into a client
        /// action for (see ClientActionUtil.CreateActionFrom).
        /// </summary>
        public static List<Node> GetActionTargetNodes(IHasContext context, bool draggable)
        {
            return Trees.GetDocumentNodes(context, draggable, IsActionTarget);
        }

        public static Result IsValidActionTarget(IHasContext context, object obj)
        {
            return Result.Conditional(IsActionTarget(obj), "Action buttons accept pages, microflows and nanoflows.");
        }

        /// <summary>
        /// Pages and microflows: what a menu item or a home page navigates to.
        /// </summary>
        public static List<Node> GetNavigationTargetNodes(IHasContext context, bool draggable)
        {
            return Trees.GetDocumentNodes(context, draggable, IsNavigationTarget);
        }

        public static SelectorResult<ISecuredDocument> SelectNavigationTarget(this IHasContext context, ISecuredDocument current)
        {
            return CommonSelectors.Select<ISecuredDocument>("Select Page or Microflow", GetNavigationTargetNodes(context, false), current, true,
                document => IsNavigationTarget(document));
        }

        /// <summary>
        /// Pages of the given platform only (a page follows its layout's platform); a page
        /// created from the dialog comes from createPage in the folder chosen.
        /// </summary>
        public static SelectorResult<Page> SelectPage(IHasContext context, Page current, SupportedPlatform platform, Func<IFolder, Page> createPage)
        {
            var nodes = Trees.GetDocumentNodes(context, false, document => document is Page page && page.GetPlatform() == platform);
            return CommonSelectors.Select<Page>("Select Page", nodes, CommonSelectors.GetInitialSelection(current, (context as IDocumentObject)?.GetFolderBase()), true,
                createElement: pathNodes =>
                {
                    var folder = CommonSelectors.GetTargetFromNodePath(pathNodes);
                    return folder != null ? createPage(folder) : null;
                });
        }

        private static bool IsActionTarget(object obj) => obj is Page || obj is Microflow || obj is Nanoflow;

        private static bool IsNavigationTarget(object obj) => obj is Page || obj is Microflow;
    }
}
