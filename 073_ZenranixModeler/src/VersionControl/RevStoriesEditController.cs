/*
 * Edit controller that supplies a related-stories control built from the connector, sign-in
 * manager and project given at construction, all of which must be non-null.
 */
namespace Zenranix.Modeler.VersionControl
{
	using System;

	using Zenranix.Common;
	using Zenranix.Modeler.Core;
	using Zenranix.Modeler.SprintrConnector;
	using Zenranix.Modeler.Sprintr;
	using Zenranix.Modeler.UIFramework;
	using Zenranix.Modeler.UserManagement;

	public class RevStoriesEditController : NormalEditController<bool>
	{
		private readonly ISprintrConnector sprintrConnector;
		private readonly ISignInManager signInManager;
		private readonly IProject project;

		private int? controlHeight;
		public RevStoriesEditController([NotNull] ISprintrConnector sprintrConnector, [NotNull] ISignInManager signInManager, [NotNull] IProject project)
			: base(false)
		{
			if (sprintrConnector == null) throw new ArgumentNullException("sprintrConnector");
			if (signInManager == null) throw new ArgumentNullException("signInManager");
			if (project == null) throw new ArgumentNullException("project");

			this.sprintrConnector = sprintrConnector;
			this.signInManager = signInManager;
			this.project = project;
		}

		/// <summary>
		/// Fluent setter: the height is only stored here and applied when the control is created,
		/// so calling it after creation leaves an existing control unchanged.
		/// </summary>
		public RevStoriesEditController Height(int height)
		{
			this.controlHeight = height;
			return this;
		}

		protected override System.Windows.Forms.Control CreateEditControl()
		{
			RelatedStoriesControl control = new RelatedStoriesControl(this.sprintrConnector, this.signInManager, this.project);
			if (this.controlHeight.HasValue)
				control.Height = this.controlHeight.Value;
			return control;
		}

		/// <summary>
		/// Left empty, so this controller never pushes anything into the control after creating it.
		/// </summary>
		protected override void UpdateEditControl()
		{
		}
	}
}
