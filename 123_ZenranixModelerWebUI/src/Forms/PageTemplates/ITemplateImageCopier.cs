/*
 * Contract for bringing images a widget references, resolved in a template's context, into the
 * widget's module.
 */
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates
{
	internal interface ITemplateImageCopier
	{
		void Copy([NotNull] Widget targetWidget, IHasContext templateContext);
	}
}
