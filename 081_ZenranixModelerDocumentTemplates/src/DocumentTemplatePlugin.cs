/*
 * Declares the document template plugin, marked as a service, whose initialization step does no
 * work.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;

using Microsoft.Extensions.DependencyInjection;

namespace Zenranix.Modeler.DocumentTemplates
{
	[Service]
	class DocumentTemplatePlugin : PluginBase<DocumentTemplatePlugin>
	{
		public override void Init() {}
	}
}
