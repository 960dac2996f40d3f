/*
 * Edit controller whose control is a Sprintr related-stories control, built from the connector,
 * the sign-in manager and the project. The base controller is given false. Height can be set
 * fluently before the control is created, and UpdateEditControl does nothing.
 */
using System;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.SprintrConnector;

namespace Zenranix.Modeler.VersionControl
{
	public class RevStoriesEditController : NormalEditController<bool>
	{
		readonly ISprintrConnector sprintrConnector;
		readonly ISignInManager signInManager;
		readonly IProject project;
		/// <summary>
		/// Null keeps the control's own height.
		/// </summary>
		int? controlHeight;
		
		/// <summary>
		/// Each of the three arguments is checked and throws ArgumentNullException when null.
		/// </summary>
		public RevStoriesEditController([NotNull] ISprintrConnector sprintrConnector, [NotNull] ISignInManager signInManager, [NotNull] IProject project) : base(false)
		{
			if (sprintrConnector == null)
				throw new ArgumentNullException(nameof(sprintrConnector));

			if (signInManager == null)
				throw new ArgumentNullException(nameof(signInManager));

			if (project == null)
				throw new ArgumentNullException(nameof(project));

			this.sprintrConnector = sprintrConnector;
			this.signInManager = signInManager;
			this.project = project;
		}

		/// <summary>
		/// Returns this for chaining. The value is applied only inside CreateEditControl, so it has
		/// no effect on a control that already exists.
		/// </summary>
		public RevStoriesEditController Height(int height)
		{
			this.controlHeight = height;
			return this;
		}

		protected override Control CreateEditControl()
		{
			var control = new Sprintr.RelatedStoriesControl(sprintrConnector, signInManager, project);
			if (controlHeight.HasValue)
				control.Height = controlHeight.Value;
			return control;
		}

		protected override void UpdateEditControl()
		{
		}
	}
}
