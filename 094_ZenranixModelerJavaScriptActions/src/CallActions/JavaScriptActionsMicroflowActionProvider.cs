/*
 * Contributes one generic "JavaScript action call" entry, which wraps the activity in a new
 * JavaScriptActionCallAction, and contributes no categories of its own.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaScriptActions.CallActions
{
	[Service]
	internal class JavaScriptActionsMicroflowActionProvider : MicroflowActionProvider
	{
		protected override IList<IMicroflowActionType> CreateTypes()
		{
			return new List<IMicroflowActionType>
			{
				new MicroflowActionType<JavaScriptActionCallAction>("JavaScript action call", "Action call activities",
					a => new JavaScriptActionCallAction(a))
			};
		}

		/// <summary>
		/// An empty list, not null, so there are no categories to enumerate.
		/// </summary>
		protected override IList<IMicroflowActionCategory> CreateCategories()
		{
			return new List<IMicroflowActionCategory>();
		}
	}
}
