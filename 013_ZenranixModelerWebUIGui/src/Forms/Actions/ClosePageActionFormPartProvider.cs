/*
 * Maps client action types to their icons and provides the form part for close-page actions.
 * ClientActionIconProvider has two tables, Eto images and legacy System.Drawing images, with the
 * same ten action types as keys. A type added to one table should also be added to the other.
 * CallMicroflowClientAction has no entry here, because CallMicroflowClientActionIconProvider
 * chooses its icon for each instance. ClosePageActionFormPartProvider, with weight 80, creates
 * close-page actions and gives them editable controls only inside a native document.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Util.ClosePage;

namespace Zenranix.Modeler.WebUI.Gui.Forms.Actions
{
	[Service]
	public class ClientActionIconProvider : Zenranix.Modeler.TypeIconProvider
	{
		/// <summary>
		/// Keys are exact action types, so a dictionary lookup by type matches only these classes
		/// and not subclasses of them.
		/// </summary>
		protected override System.Collections.Generic.Dictionary<Type, Eto.Drawing.Image> IconMapping { get; } = new System.Collections.Generic.Dictionary<Type, Eto.Drawing.Image>
		{
			{ typeof (CallNanoflowClientAction), EtoIcons.Nanoflow },
			{ typeof (CancelChangesClientAction), EtoIcons.ButtonCancelChanges },
			{ typeof (ClosePageClientAction), EtoIcons.ButtonBack },
			{ typeof (CreateObjectClientAction), EtoIcons.ButtonCreateObject },
			{ typeof (DeleteClientAction), EtoIcons.Remove },
			{ typeof (DoNothingClientAction), EtoIcons.DoNothing },
			{ typeof (OpenLinkClientAction), EtoIcons.ButtonLink },
			{ typeof (SaveChangesClientAction), EtoIcons.ButtonSaveChanges },
			{ typeof (SignOutClientAction), EtoIcons.SignOut },
			{ typeof (SyncClientAction), EtoIcons.Sync },
		};

		protected override System.Collections.Generic.Dictionary<Type, System.Drawing.Image> LegacyIconMapping { get; } = new System.Collections.Generic.Dictionary<Type, System.Drawing.Image>
		{
			{ typeof (CallNanoflowClientAction), Icons.Nanoflow },
			{ typeof (CancelChangesClientAction), Icons.ButtonCancelChanges },
			{ typeof (ClosePageClientAction), Icons.ButtonBack },
			{ typeof (CreateObjectClientAction), Icons.ButtonCreateObject },
			{ typeof (DeleteClientAction), Icons.Remove },
			{ typeof (DoNothingClientAction), Icons.DoNothing },
			{ typeof (OpenLinkClientAction), Icons.ButtonLink },
			{ typeof (SaveChangesClientAction), Icons.ButtonSaveChanges },
			{ typeof (SignOutClientAction), Icons.SignOut },
			{ typeof (SyncClientAction), Icons.Sync },
		};
	}

	[Service]
	public class ClosePageActionFormPartProvider : ActionFormPartProvider<ClosePageClientAction>
	{
		public override int Weight => 80;

		protected override ClosePageClientAction CreateAction(IActionContainer container)
		{
			return new ClosePageClientAction(container);
		}
		/// <summary>
		/// Outside a native document the action gets an EmptyClientActionFormPart with no fields;
		/// inside one it gets ClosePageClientActionFormPart.
		/// </summary>
		protected override IClientActionFormPart CreateFormPart(ClosePageClientAction action)
		{
			if (!action.InsideNativeDocument())
			{
				return new EmptyClientActionFormPart();
			}

			return new ClosePageClientActionFormPart(action);
		}
	}
}
