using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Integration.View
{
	/// <summary>
	/// The "Map automatically" dialog of a mapping document (opened through MappingViews.ShowMapAutomaticallyDialog):
	/// edits a copy of the settings, which the caller takes from MapAutomaticallySettings when OK was pressed.
	/// </summary>
	public class MapAutomaticallyEditor : DefaultFormSpec
	{
		private readonly IMappingDocument mappingDocument;

		public MapAutomaticallyEditor(IMappingDocument mappingDocument, MapAutomaticallySettings mapAutomaticallySettings)
		{
			this.mappingDocument = mappingDocument;
			MapAutomaticallySettings = new MapAutomaticallySettings
			{
				AllowOverwrite = mapAutomaticallySettings.AllowOverwrite,
				ShowLog = mapAutomaticallySettings.ShowLog,
				ImageData = mapAutomaticallySettings.ImageData
			};
		}

		public MapAutomaticallySettings MapAutomaticallySettings { get; }

		public override string Title => "Map automatically - " + mappingDocument.Name;

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			grp.AddCheckBox("Allow overwrite")
				.Get(() => MapAutomaticallySettings.AllowOverwrite)
				.Set(v => MapAutomaticallySettings.AllowOverwrite = v);
			grp.AddCheckBox("Show log")
				.Get(() => MapAutomaticallySettings.ShowLog)
				.Set(v => MapAutomaticallySettings.ShowLog = v);
		}
	}
}
