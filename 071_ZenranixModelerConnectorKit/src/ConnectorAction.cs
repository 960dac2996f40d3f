/*
 * Models one action of a connector type: a name, caption, documentation, light and dark icons, and
 * an optional link to a Java action. Its container is always a ConnectorType. Its identifier is
 * assembled from the containing module, that type's name and the action's own name. The Java
 * action link is reported to the usage callback.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.JavaActions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
// ReSharper disable UnusedMember.Local, UnusedParameter.Local

namespace Zenranix.Modeler.ConnectorKit
{
	[ModelClass("ConnectorKit", "ConnectorAction", SdkName = "ConnectorKit$ConnectorAction")]
	public sealed class ConnectorAction : DocumentObject<ConnectorType>, IIdentifiable, IHasUsages
	{
		public const string DEFAULT_NAME = "";

		public const string DEFAULT_CAPTION = "";

		public const string DEFAULT_DOCUMENTATION = "";

		public const string DEFAULT_ICON = "";

		public const string DEFAULT_ICON_DARK = "";

		private readonly UndoAware<string>name;

		private readonly UndoAware<string>caption;

		private readonly UndoAware<string>documentation;

		private readonly UndoAware<string>icon;

		private readonly UndoAware<string>iconDark;

		private readonly UndoAware<JavaActionIdentifier>_javaActionId;

		/// <summary>
		/// Rebuilt on every read, so renaming the action, renaming its connector type or moving it
		/// to another module gives a different identifier. For module M, type T and action A, it
		/// names A under T under M.
		/// </summary>
		public ConnectorActionIdentifier Identifier => new ConnectorActionIdentifier(new ConnectorTypeIdentifier(GetModule().Identifier, Container.Name), Name);

		Identifier IIdentifiable.Identifier => Identifier;

		public ConnectorAction(ConnectorType container) : base(container)
		{
			name = new UndoAware<string>(this, DEFAULT_NAME);
			caption = new UndoAware<string>(this, DEFAULT_CAPTION);
			documentation = new UndoAware<string>(this, DEFAULT_DOCUMENTATION);
			icon = new UndoAware<string>(this, DEFAULT_ICON);
			iconDark = new UndoAware<string>(this, DEFAULT_ICON_DARK);
			// No Java action is linked at first, and the property is marked optional, so null is a
			// valid state.
			_javaActionId = new UndoAware<JavaActionIdentifier>(this, initialValue: null);
		}

		[ModelProperty("Name", RetentionType.Containment, SdkName = "name", IsPublic = true)]
		public string Name
		{
			get => name.Value;
			set => name.Value = value;
		}

		[ModelProperty("Caption", RetentionType.Containment, SdkName = "caption")]
		public string Caption
		{
			get => caption.Value;
			set => caption.Value = value;
		}

		[ModelProperty("Documentation", RetentionType.Containment, SdkName = "documentation")]
		public string Documentation
		{
			get => documentation.Value;
			set => documentation.Value = value;
		}

		[ModelProperty("Icon", RetentionType.Containment, SdkName = "icon")]
		public string Icon
		{
			get => icon.Value;
			set => icon.Value = value;
		}

		[ModelProperty("IconDark", RetentionType.Containment, SdkName = "iconDark")]
		public string IconDark
		{
			get => iconDark.Value;
			set => iconDark.Value = value;
		}

		[ModelProperty("JavaAction", RetentionType.Containment, SdkName = "javaAction", Optional = true)]
		public JavaActionIdentifier JavaActionId
		{
			get => _javaActionId.Value;
			set => _javaActionId.Value = value;
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			// Passes the Java action identifier as it stands, including null when no action is
			// linked.
			addUsage(this, JavaActionId, "Java action", null, null);
		}
	}
}
