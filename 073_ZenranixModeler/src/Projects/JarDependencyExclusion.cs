/*
 * Models one exclusion under a JarDependency, naming a group and artifact to leave out of that
 * dependency. Both values are held in UndoAware wrappers owned by this object, and FormatForGradle
 * renders them as one Gradle exclude line that the parent places inside its block.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects
{
	[ModelClass(
		"Projects", 
		"JarDependencyExclusion",
		SdkName = "Projects$JarDependencyExclusion")]
	public sealed class JarDependencyExclusion : DocumentObject<JarDependency>
	{
		public const string DEFAULT_GROUP_ID = "";
		public const string DEFAULT_ARTIFACT_ID = "";

		private readonly UndoAware<string> _groupId;
		private readonly UndoAware<string> _artifactId;

		public string FormatForGradle()
		{
			// E.g. group "org.acme" and artifact "log" give: exclude group: 'org.acme', module:
			// 'log'.
			return $"exclude group: '{GroupId}', module: '{ArtifactId}'";
		}

		/// <summary>
		/// Both values start as empty strings until set.
		/// </summary>
		public JarDependencyExclusion(JarDependency container) : base(container)
		{
			_groupId = new UndoAware<string>(this, DEFAULT_GROUP_ID, purelyVisual: false);
			_artifactId = new UndoAware<string>(this, DEFAULT_ARTIFACT_ID, purelyVisual: false);
		}

		[ModelProperty(
			"GroupId",
			RetentionType.Yes, 
			SdkName = "groupId")]
		public string GroupId
		{
			get => _groupId.Value;
			set => _groupId.Value = value;
		}

		[ModelProperty(
			"ArtifactId",
			RetentionType.Yes, 
			SdkName = "artifactId")]
		public string ArtifactId
		{
			get => _artifactId.Value;
			set => _artifactId.Value = value;
		}
	}
}
