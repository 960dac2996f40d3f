/*
 * Models one Java library dependency held in a module's settings, identified by group, artifact
 * and version, with an include flag and a list of exclusions. Each scalar value is kept in an
 * UndoAware wrapper created with this object as owner, and the exclusions sit in an UndoAwareList.
 * FormatForGradle turns the dependency and its exclusions into one Gradle implementation entry,
 * asking each exclusion to format itself.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects
{
	[ModelClass(
		"Projects", 
		"JarDependency",
		SdkName = "Projects$JarDependency")]
	public sealed class JarDependency : DocumentObject<ModuleSettings>
	{
		public const string DEFAULT_GROUP_ID = "";
		public const string DEFAULT_ARTIFACT_ID = "";
		public const string DEFAULT_VERSION = "";
		public const bool DEFAULT_IS_INCLUDED = true;

		private readonly UndoAware<string> _groupId;
		private readonly UndoAware<string> _artifactId;
		private readonly UndoAware<string> _version;
		private readonly UndoAware<bool> _isIncluded;

		private readonly UndoAwareList<JarDependencyExclusion> exclusions;

		/// <summary>
		/// Joins the three parts with colons, e.g. group "org.acme", artifact "core", version "1.2"
		/// gives "org.acme:core:1.2"; with the empty defaults it gives "::".
		/// </summary>
		public string Id => $"{GroupId}:{ArtifactId}:{Version}";

		public Triplet AsTriplet => new Triplet(GroupId, ArtifactId, Version);

		/// <summary>
		/// Value record, so two triplets with equal group, artifact and version compare equal.
		/// </summary>
		public record Triplet(string Group, string Artifact, string Version);

		public string FormatForGradle()
		{
			var s = $"implementation('{Id}')";

			// With no exclusions the bare entry is returned, e.g.
			// implementation('org.acme:core:1.2').
			if (Exclusions.Count == 0)
			{
				return s;
			}

			// ToList builds a new list of strings, so the sort below reorders only this local copy
			// and leaves the Exclusions list as it was.
			var exclusions = Exclusions.Select(e => e.FormatForGradle()).ToList();
			exclusions.Sort(); // Make deterministic (testable) for unit testing

			var folds = string.Join("\n", exclusions);

			// With two exclusions the result is the entry, then "{", then the two sorted exclude
			// lines, then "}", each on its own line.
			return s + "{\n" + folds + "\n}";
		}

		/// <summary>
		/// Each wrapper starts at its DEFAULT_ constant, so a new dependency is included and has
		/// empty coordinates and no exclusions.
		/// </summary>
		public JarDependency(ModuleSettings container) : base(container)
		{
			_groupId = new UndoAware<string>(this, DEFAULT_GROUP_ID, purelyVisual: false);
			_artifactId = new UndoAware<string>(this, DEFAULT_ARTIFACT_ID, purelyVisual: false);
			_version = new UndoAware<string>(this, DEFAULT_VERSION, purelyVisual: false);
			_isIncluded = new UndoAware<bool>(this, DEFAULT_IS_INCLUDED, purelyVisual: false);
			exclusions = new UndoAwareList<JarDependencyExclusion>(this);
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

		[ModelProperty(
			"Version",
			RetentionType.Yes, 
			SdkName = "version")]
		public string Version
		{
			get => _version.Value;
			set => _version.Value = value;
		}

		[ModelProperty(
			"IsIncluded",
			RetentionType.Yes, 
			SdkName = "isIncluded")]
		public bool IsIncluded
		{
			get => _isIncluded.Value;
			set => _isIncluded.Value = value;
		}

		[ModelProperty(
			"Exclusions",
			RetentionType.Yes, 
			SdkName = "exclusions")]
		public IList<JarDependencyExclusion> Exclusions => exclusions;
	}
}
