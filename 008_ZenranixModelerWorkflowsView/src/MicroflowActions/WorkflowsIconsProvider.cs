/*
 * Maps three workflow-related microflow action types to the same workflow icon, once as a fixed
 * Eto image and once as a size-dependent System.Drawing image factory, so the base provider can
 * look icons up by action type.
 */
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.StudioPro.Core;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.MicroflowActions;
using System;
using System.Collections.Generic;
using Icon = Zenranix.Modeler.Theming.Icon;

namespace Zenranix.Modeler.Workflows.View.MicroflowActions {
	[Service]
	class WorkflowsIconsProvider : MultiScaleIconProviderBase {
		/// <summary>
		/// This property is expression-bodied, so every read builds a fresh dictionary, while the
		/// sized mapping below is built once and kept.
		/// </summary>
		protected override Dictionary<Type, Image> TypeEtoIconMapping =>
			new Dictionary<Type, Image> {
				{ typeof(WorkflowCallAction), EtoIcons.Workflow },
				{ typeof(OpenUserTaskAction), EtoIcons.Workflow },
				{ typeof(SetWorkflowActivityOutcomeAction), EtoIcons.Workflow }
			};

		protected override Dictionary<Type, Func<IconSize, System.Drawing.Image>> TypeIconWithSizeMapping { get; } =
			new Dictionary<Type, Func<IconSize, System.Drawing.Image>> {
				{ typeof(WorkflowCallAction), Icons.WorkflowWithSize },
				{ typeof(OpenUserTaskAction), Icons.WorkflowWithSize },
				{ typeof(SetWorkflowActivityOutcomeAction), Icons.WorkflowWithSize }
			};
	}
}
