/*
 * Walks a page and whatever the role-scoped visitor reaches from it, recording the full entity
 * name targeted by each New button found.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.NewButtons;
using Zenranix.Modeler.WebUI.Visitors;
using System.Collections.Generic;

namespace Zenranix.Modeler.WebUI.Export.OfflineSchemas
{
	[Service]
	internal class NewButtonTableCollector : INewButtonTableCollector
	{
		class OfflineWidgetVisitor : UserScopedProjectVisitor
		{
			public ISet<string> Tables => tables;
			private readonly ISet<string> tables = new HashSet<string>();

			public OfflineWidgetVisitor(UserRoleIdentifier userRoleId) : base(userRoleId) { }

			protected override void Process(IDocumentObject obj, Trace trace)
			{
				if (obj is NewButton button)
				{
					// A set, so several buttons creating the same entity add one name.
					tables.Add(button.EntityPath.EndPointId.FullName);
				}
				// Every object, New button or not, still goes through the base visitor's own
				// processing after being recorded.
				base.Process(obj, trace);
			}
		}

		public IEnumerable<string> Collect(Page startingPoint, UserRoleIdentifier roleId)
		{
			var visitor = new OfflineWidgetVisitor(roleId);
			visitor.Visit(startingPoint, null);
			// Each call builds a fresh visitor, so results never mix between calls.
			return visitor.Tables;
		}
	}
}
