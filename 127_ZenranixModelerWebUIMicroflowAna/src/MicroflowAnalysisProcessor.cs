/*
 * Walks a microflow from its start event, handling each object's state and recursively analysing
 * every submicroflow it reaches. Each enumerated object goes to the state handler and the trigger
 * discoverer. Activities that call a microflow or show home pages then start nested analyses
 * through ProcessSubmicroflow. That method adds each child context as a dependency of the caller's
 * context, which is what DoProcess returns.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowHomePageActions;
using Zenranix.Modeler.WebUI.MicroflowAnalyzer.Util;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.Modeler.WebUI.Util;
using static Zenranix.Modeler.WebUI.Export.Util.MicroflowExtensions;
using static Zenranix.Modeler.WebUI.Export.Util.MicroflowExpressionExtensions;
using Zenranix.Common.Util;

namespace Zenranix.Modeler.WebUI.MicroflowAnalyzer
{
	/// <summary>
	/// Analyzes a <see cref="Process(StatefulMicroflowCall)"/>.
	/// </summary>
	[ServiceAttribute]
	public class MicroflowAnalysisProcessor : WorkProcessor<StatefulMicroflowCall, StatefulMicroflowContext>, IMicroflowAnalysisProcessor
	{
		private readonly IMicroflowObjectsEnumerator microflowObjectsEnumerator;

		public MicroflowAnalysisProcessor (IMicroflowObjectsEnumerator microflowObjectsEnumerator)
		{
			this.microflowObjectsEnumerator = microflowObjectsEnumerator;
		}

		protected override StatefulMicroflowContext DoProcess (StatefulMicroflowCall work)
		{
			var context = new StatefulMicroflowContext(work);
			var microflow = context.Call.Microflow;

			var startActivity = microflow.GetStartEvent ();
			// The enumerator yields each enabled object reachable over sequence flows once, so a
			// cycle ends the walk instead of repeating it.
			foreach (var obj in microflowObjectsEnumerator.Enumerate (startActivity)) {
				MicroflowObjectStateHandler.Handle(obj, context);
				MicroflowObjectSubmicroflowDiscoverer.FindTriggered(obj, context)
					.ForEach((StatefulMicroflowCall s) => ProcessSubmicroflow(s, context));

				if (!(obj is ActionActivity act))
					continue;

				switch (act.Action) {
					case MicroflowCallAction mfCall:
						HandleMicroflowCallAction(mfCall, context);
						break;
					case ShowHomePageAction shp:
						HandleShowHomePageAction(shp, context);
						break;
					default:
						// no special handling is needed for other type of actions, like "RetrieveAction"
						// as it has nothing to do with submicroflow
						break;
				}
			}

			return context;
		}

		private void HandleMicroflowCallAction(MicroflowCallAction microflowCallAction, StatefulMicroflowContext context) {
			// A parameter is passed as stateful only if it is an object or list and its non-null
			// argument returns a variable already marked stateful; e.g. passing a stateful
			// variable to parameter P gives a call with P stateful.
			var paramsGivenAsStateful = microflowCallAction.MicroflowCall.ParameterMappings
				.Where(pm => pm.ParameterId.Resolve(pm).Type.IsObjectOrList)
				.Where(pm => pm.Argument != null && pm.Argument.FindVariablesReturned().Any(context.IsStateful))
				.Select(pm => pm.ParameterId.Name);
			var submicroflowCall = context.Call.ForMicroflowWithParams(microflowCallAction.MicroflowCall.Microflow.Cast<MicroflowBase>(), paramsGivenAsStateful);
			var submicroflowContext = ProcessSubmicroflow(submicroflowCall, context);

			//Parameters in the call could be nullified, affecting variables returned by the call
			microflowCallAction.MicroflowCall.ParameterMappings
				.Where(pm => pm.ParameterId.Resolve(pm).Type.IsObjectOrList)
				.Where(pm => submicroflowContext.IsStateful(pm.ParameterId.Name))
				.SelectMany(pm => pm.Argument?.GetReferredVariables() ?? Enumerable.Empty<string>())
				.Where(refVarName => microflowCallAction.GetVariableType(refVarName).IsObjectOrList)
				.ForEach(context.MarkStateful);

			// The caller's return variable is marked only when the action stores the result and
			// the callee's analysis reports that result as stateful.
			if (microflowCallAction.UseReturnVariable && submicroflowContext.ResultIsStateful) {
				context.MarkStateful(microflowCallAction.VariableName);
			}
		}

		private void HandleShowHomePageAction(ShowHomePageAction showHomePageAction, StatefulMicroflowContext context)
		{
			// Covers the default and role-based home pages of every web profile, keeping only
			// those whose document is a microflow.
			showHomePageAction.GetProject().GetNavigation().WebProfiles
				.SelectMany(profile => profile.RoleBasedHomePages.Append<Zenranix.Modeler.WebUI.Navigation.HomePageBase>(
					profile.HomePage)
				)
				.Select(page => page.Document)
				.OfType<Microflow>()
				.ForEach(mf =>
				{
					// Home page microflows are analysed with no stateful parameters.
					var mfCall = context.Call.ForMicroflowWithoutStatefulParams(mf);
					ProcessSubmicroflow(mfCall, context);
				});
		}

		private StatefulMicroflowContext ProcessSubmicroflow(StatefulMicroflowCall submicroflow, StatefulMicroflowContext context)
		{
			// The child context is also returned so HandleMicroflowCallAction can read which
			// parameters and result the callee left stateful.
			var submicroflowContext = Process (submicroflow);
			context.AddDependency (submicroflowContext);
			return submicroflowContext;
		}
	}
}
