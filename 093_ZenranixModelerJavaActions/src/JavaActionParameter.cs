using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.JavaActions.CodeGeneration;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions
{
	/// <summary>
	/// Defines a parameter of a Java action.
	/// </summary>
	[SelectableElement]
	[UINameAttribute("Java action parameter")]
	[ModelClass("JavaActions", "JavaActionParameter",
		SdkName = "JavaActions$JavaActionParameter")]
	public sealed class JavaActionParameter : CodeActionParameter, IHasExportLevel
	{
		/// <summary>
		/// Parameters are always reported at API export level; the level is fixed, so any attempt
		/// to assign one throws.
		/// </summary>
		ExportLevel IHasExportLevel.ExportLevel
		{
			get { return ExportLevel.API; }
			set { throw new InvalidOperationException(); }
		}


		/// <summary>
		/// Gets the identifier for this object.
		/// </summary>
		public new JavaActionParameterIdentifier Identifier
		{
			// Built on each read from the container's identifier and the current name, so a rename
			// is reflected at once; the container must implement IJavaAction or the cast throws.
			get { return new JavaActionParameterIdentifier(((IJavaAction)Container).Identifier, Name); }
		}

		/// <inheritdoc />
		protected override Identifier GetIdentifier()
		{
			return Identifier;
		}

		/// <inheritdoc />
		public override string ToString()
		{
			// Gives "name (type)", for example "count (Integer)".
			return string.Concat(Name, " (", TypeAsString, ")");
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="JavaActionParameter" /> class.
		/// </summary>
		/// <param name="container">The container of this document.</param>
		/// <param name="name">The name of this action parameter.</param>
		/// <param name="actionParameterType">Type of this action parameter.</param>
		/// <exception cref="System.ArgumentNullException">If <paramref name="actionParameterType" /> is a
		/// <c>null</c>-reference.</exception>
		public JavaActionParameter(
			ICodeAction container,
			string name,
			[NotNull] ParameterType actionParameterType)
			: base(container, name, actionParameterType)
		{
			// The base constructor runs before this check, so it already receives the null before
			// it is rejected here.
			if (actionParameterType == null)
			{
				throw new ArgumentNullException("actionParameterType");
			}
		}

		/// <summary>
		/// Used by storage to create an empty instance that is filled in afterwards; a string type
		/// stands in until the real type is loaded.
		/// </summary>
		[UsedImplicitly]
		private JavaActionParameter(ICodeAction container)
			: this(container, "", new BasicParameterType(null, new StringType()))
		{
		}

		/// <summary>
		/// Transient: computed from the parameter type on every read and never persisted.
		/// </summary>
		[ModelProperty("Type", RetentionType.Transient, SdkName = "typeRuntime")]
		private string TypeRuntime { get { return GetTypeRuntime(); } }

		private string GetTypeRuntime()
		{
			return JavaAction.GetRuntimeType(this.Type.GetMxType());
		}

		/// <inheritdoc />
		public override string GetHelpPageName()
		{
			return "java-actions";
		}
	}
}
