/*
 * Contract for copying the widget packages a document's custom widgets need from a source project.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates
{
	internal interface ICustomWidgetCopier
	{
		void CopyCustomWidgets(IDocumentObject root, IProject sourceProject);
	}
}
