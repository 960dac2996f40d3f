/*
 * Describes a working copy as a read-only object graph of mostly fixed values. WorkingCopy holds
 * placeholder fields and two nested objects: WorkingCopyMetaData, which supplies the project name
 * and the given metamodel version, and MprMetaData, which reads its values from Database.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Gui.WebPageEditors
{
	class WorkingCopy
	{
		public WorkingCopy(IProject project, string metamodelVersion)
		{
			Id = "workingCopyId";
			Members = new string[0];
			MetaData = new WorkingCopyMetaData(project, metamodelVersion);
			MprMetaData = new MprMetaData();
		}

		[UsedImplicitly]
		public string Id { get; }

		[UsedImplicitly]
		public string[] Members { get; }

		/// <summary>
		/// Never assigned, so it stays null.
		/// </summary>
		[UsedImplicitly]
		public object MergeData { get; }

		[UsedImplicitly]
		public WorkingCopyMetaData MetaData { get; }

		[UsedImplicitly]
		public string MprFileName => "project.mpr";

		[UsedImplicitly]
		public MprMetaData MprMetaData { get; }

		[UsedImplicitly]
		public long UploadDateTime => 0;
	}

	class WorkingCopyMetaData
	{
		private readonly IProject project;
		private readonly string metamodelVersion;

		/// <summary>
		/// Keeps the project reference, so Name reads the current project name on each access.
		/// </summary>
		public WorkingCopyMetaData(IProject project, string metamodelVersion)
		{
			this.project = project;
			this.metamodelVersion = metamodelVersion;
		}

		[UsedImplicitly]
		public string AvatarUrl => null;

		[UsedImplicitly]
		public string Description => "";

		[UsedImplicitly]
		public string MetaModelVersion => metamodelVersion;

		[UsedImplicitly]
		public string Name => project.Name;

		[UsedImplicitly]
		public string ProjectId => null;
	}

	/// <summary>
	/// Each property reads Database on every access. JsonProperty gives the Json.NET output names a
	/// leading underscore.
	/// </summary>
	class MprMetaData
	{
		[UsedImplicitly]
		[JsonProperty("_BuildVersion")]
		public string BuildVersion => Database.BuildVersion;

		[UsedImplicitly]
		[JsonProperty("_ProductVersion")]
		public string ProductVersion => Database.ProductVersion;

		[UsedImplicitly]
		[JsonProperty("_SchemaHash")]
		public string SchemaHash => Database.SchemaHash;
	}
}
