/*
 * Copies images from a page template context onto a target widget, which must not be null.
 */
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates
{
    interface IPageTemplateImageCopier
    {
        void Copy([NotNull] Widget targetWidget, IHasContext pageTemplateContext);
    }
}
