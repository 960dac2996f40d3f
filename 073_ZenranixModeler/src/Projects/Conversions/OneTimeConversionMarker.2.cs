/*
 * Stores the name of one applied one-time conversion as a model object inside ProjectConversion.
 * ProjectConversion gives each marker an ID derived from its own ID and the conversion name, and
 * that ID is what it compares to tell whether a conversion was already applied.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using System;
using System.Diagnostics;

namespace Zenranix.Modeler.Projects.Conversions
{
	[DebuggerDisplay("OneTimeConversion '{Name}' '{ID}'")]
	[ModelClass("Projects", "OneTimeConversion", SdkName = "Projects$OneTimeConversionMarker")]
	public sealed class OneTimeConversionMarker : DocumentObject<ProjectConversion>, INamedDocumentObject {
		public const string DEFAULT_NAME = "";

		string name;

		public OneTimeConversionMarker(ProjectConversion container, Guid id, string name) : this(container) {
			ID = id;
			Name = name;
		}

		OneTimeConversionMarker(ProjectConversion container) : base(container) {
			// Starts with the default name until the public constructor assigns the real one.
			name = DEFAULT_NAME;
		}

		[ModelProperty("Name", RetentionType.Model, SdkName = "name")]
		public string Name { get { return name; } set { name = value; } }
	}
}
