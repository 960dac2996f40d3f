using Eto.Drawing;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
	/// <summary>
	/// Implements a view for export mappings
	/// </summary>
	[Service]
	internal class ExportMappingViewProvider : MappingBaseViewProvider<ExportMapping>
	{
		/// Icon of the mapping element document in the etoControl explorer and editor tabs
		public override Image EtoIcon => EtoIcons.ExportMapping;

		/// Icon of the mapping element document in the Winforms explorer and editor tabs
		public override System.Drawing.Image Icon => Theming.Icons.ExportMapping;

		/// <summary>
		/// Passes both services straight through; this class adds only the icons.
		/// </summary>
		public ExportMappingViewProvider(ICrossPlatformYesNo crossPlatformYesNo, IConflictStatusBarFactory conflictStatusBarFactory) : base(crossPlatformYesNo, conflictStatusBarFactory)
		{
		}
	}
}
