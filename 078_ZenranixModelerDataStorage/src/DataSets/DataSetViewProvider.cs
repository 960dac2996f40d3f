using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.TabbedEditors;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataStorage.DataSets
{
	/// <summary>
	/// Opens data sets in the data set editor (its query, columns and parameters), hosted with a
	/// conflict status bar as the other WinForms editors are.
	/// </summary>
	[Service]
	class DataSetViewProvider : DocumentViewProviderBase<DataSet>
	{
		private readonly IConflictStatusBarFactory conflictStatusBarFactory;

		public DataSetViewProvider(IConflictStatusBarFactory conflictStatusBarFactory)
		{
			this.conflictStatusBarFactory = conflictStatusBarFactory;
		}

		public override Eto.Drawing.Image EtoIcon => EtoIcons.DatabaseQuery;

		public override System.Drawing.Image Icon => Icons.DatabaseQuery;

		public override bool HasModalEditor => false;

		protected override ITabbedEditor CreateTabbedEditor(DataSet document)
		{
			// The editor offers its experimental parts (ignoring query errors, the column types) when the IDE runs with them.
			return new HostedTabbedEditor(conflictStatusBarFactory, new DataSetEditor(document, ModelerGui.Instance.IncludeExperimentalFeatures));
		}
	}
}
