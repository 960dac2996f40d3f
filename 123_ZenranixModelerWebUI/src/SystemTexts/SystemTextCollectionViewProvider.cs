/*
 * A service that supplies the icons and editor tab for a SystemTextCollection document. It is
 * enabled only while the injected ICrossPlatformYesNo reports cross-platform mode, and it declares
 * no modal editor. It opens a collection in a HostedTabbedEditor that wraps a SystemTextsForm
 * together with the injected conflict status bar factory.
 */
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.TabbedEditors;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.SystemTexts
{
	[Service]
	internal class SystemTextCollectionViewProvider : DocumentViewProviderBase<SystemTextCollection>
	{
		private readonly ICrossPlatformYesNo crossPlatformYesNo;
		private readonly IConflictStatusBarFactory conflictStatusBarFactory;

		public override Image EtoIcon
		{
			get { return EtoIcons.SystemMessage; }
		}

		public override System.Drawing.Image Icon
		{
			get { return Icons.SystemMessage; }
		}

		public override bool HasModalEditor
		{
			get { return false; }
		}

		/// <summary>
		/// IsEnabled reads IsCrossPlatform on every access rather than caching it, so it follows
		/// any change in that value.
		/// </summary>
		public override bool IsEnabled
		{
			get { return crossPlatformYesNo.IsCrossPlatform; }
		}

		public SystemTextCollectionViewProvider(ICrossPlatformYesNo crossPlatformYesNo, IConflictStatusBarFactory conflictStatusBarFactory)
		{
			this.crossPlatformYesNo = crossPlatformYesNo;
			this.conflictStatusBarFactory = conflictStatusBarFactory;
		}

		/// <summary>
		/// Each call builds a new form and a new hosted editor for the given collection.
		/// </summary>
		protected override ITabbedEditor CreateTabbedEditor(SystemTextCollection systemTextCollection)
		{
			return new HostedTabbedEditor(conflictStatusBarFactory, new SystemTextsForm(systemTextCollection));
		}
	}
}
