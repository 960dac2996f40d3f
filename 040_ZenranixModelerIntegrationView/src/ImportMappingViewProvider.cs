/*
 * Registers a service that provides the views for import mapping documents. It supplies the import
 * mapping icons for both drawing libraries and passes its two dependencies to the shared mapping
 * base class, which decides when the provider is enabled and which editors open.
 */
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Core.View;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.TabbedEditors;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System.Drawing;

namespace Zenranix.Modeler.Integration.View
{
	[Service]
	internal class ImportMappingViewProvider : MappingBaseViewProvider<ImportMapping>
	{
		public override Eto.Drawing.Image EtoIcon => EtoIcons.ImportMapping;
		public override System.Drawing.Image Icon => Icons.ImportMapping;

		public ImportMappingViewProvider(ICrossPlatformYesNo crossPlatformYesNo, IConflictStatusBarFactory conflictStatusBarFactory) : base(crossPlatformYesNo, conflictStatusBarFactory)
		{
		}
	}
}
