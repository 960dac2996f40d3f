using System.Linq;

using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Exporter;

using Newtonsoft.Json;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.WebUI.Forms.NanoflowSettings
{
	public static class NanoflowSettingsUtil
	{
		public static void CheckNanoflow(this IHasNanoflowSettings nanoflowSettings, IProblems problems) =>
			ParameterResolutionUtil.CheckSignature<Nanoflow, NanoflowParameterMapping>(nanoflowSettings, nanoflowSettings.GetConfig(), problems);

		/// <summary>
		/// Writes the "nanoflow" reference, then "paramsSpec" if requested, then "allowedRoles"
		/// into an object the caller has already opened.
		/// </summary>
		public static void WriteNanoflowCall(
			this Nanoflow nanoflow, JsonWriter writer, INanoflowExportContext context, IDocumentObject caller,
			bool exportParamsSpec = false)
		{
			writer.WritePropertyName("nanoflow");
			writer.WriteRawValue(context.GetRawReference(nanoflow, caller));
			if (exportParamsSpec) {
				writer.WriteStartObjectProperty("paramsSpec");
				// Only object-typed parameters appear in the spec, each mapped by name to its
				// entity id; other parameters are left out.
				nanoflow.GetParameters()
				        .Where(p => p.Type.IsObject)
				        .ForEach(p => writer.WriteProperty(p.Name, p.Type.EntityId.ToString()));
				writer.WriteEndObject();
			}

			var project = nanoflow.GetProject();
			// Roles are written only when security is on, so with security off the "allowedRoles"
			// key is absent rather than an empty array.
			if (project.Security.SecurityLevel != SecurityLevel.CheckNothing) {
				writer.WriteStartArrayProperty("allowedRoles");
				project.ComputeAllowedUserRoles(nanoflow.AllowedRoleIds).ForEach(r => writer.WriteValue(r.ToString()));
				writer.WriteEndArray();
			}
		}

		/// <summary>
		/// The nanoflow an action calls: a selector that offers to create one with the page's
		/// variables as parameters; its parameters follow the choice.
		/// </summary>
		public static void CollectControlsForNanoflowSettings(CallNanoflowClientAction action, IGroup grp)
		{
			grp.AddSelector<Nanoflow>("Nanoflow", current => SelectNanoflow(action, current))
				.Get(() => action.Nanoflow)
				.Set(nanoflow => action.SetNanoflowAndFixParameters(nanoflow?.Identifier));
		}

		/// <summary>
		/// Asks for the nanoflow and sets it; false when the choice is cancelled or none is
		/// chosen.
		/// </summary>
		public static bool SelectAndSetNanoflow(CallNanoflowClientAction action, Nanoflow current)
		{
			var result = SelectNanoflow(action, current);
			if (!result.HasValue || result.Value == null)
			{
				return false;
			}

			UndoManager.Do(action, Localizations.I18n("select nanoflow"), () => action.SetNanoflowAndFixParameters(result.Value.Identifier));
			return true;
		}

		/// <summary>
		/// The tasks of an action's nanoflow call: select the nanoflow and, when there is one, go
		/// to it; omitActionName leaves the action's name out of the task names (they then stand in
		/// a menu named after it).
		/// </summary>
		public static void RegisterNanoflowTasks(CallNanoflowClientAction action, TaskRegistry registry, bool omitActionName = false)
		{
			registry.RegisterAction(omitActionName ? Localizations.I18n("Select nanoflow...") : Localizations.I18n("Select on click nanoflow..."),
				() => SelectAndSetNanoflow(action, action.Nanoflow));
			if (action.NanoflowId != null)
			{
				registry.RegisterShowAction(action, action.NanoflowId, "");
			}
		}

		/// <summary>
		/// The same tasks for a call that holds its nanoflow itself (a nanoflow data source); the
		/// parameter mappings follow the chosen nanoflow.
		/// </summary>
		public static void RegisterNanoflowTasks(this IHasNanoflowSettings call, TaskRegistry registry, bool omitActionName = false)
		{
			registry.RegisterAction(omitActionName ? Localizations.I18n("Select nanoflow...") : Localizations.I18n("Select on click nanoflow..."),
				() => SelectAndSetNanoflow(call));
			if (call.NanoflowId != null)
			{
				registry.RegisterShowAction(call, call.NanoflowId, "");
			}
		}

		private static void SelectAndSetNanoflow(IHasNanoflowSettings call)
		{
			var current = call.NanoflowId?.Resolve(call);
			var returnType = call.GetConfig()?.ReturnType ?? DataType.Void;
			var result = CommonSelectors.SelectNanoflow(call, current, Enumerable.Empty<NameAndType>(), returnType);
			if (!result.HasValue || result.Value == null)
			{
				return;
			}

			UndoManager.Do(call, Localizations.I18n("select nanoflow"), () =>
			{
				call.NanoflowId = result.Value.Identifier as NanoflowIdentifier;
				ParameterResolutionUtil.RefreshMappings(call);
			});
		}

		private static SelectorResult<Nanoflow> SelectNanoflow(CallNanoflowClientAction action, Nanoflow current)
		{
			// A new nanoflow gets a parameter per page variable the action can pass.
			var parameters = ParameterResolutionUtil.GetNewFlowParameters(action).Select(p => new NameAndType(p.Name, p.Type)).ToList();
			return CommonSelectors.SelectNanoflow(action, current, parameters, DataType.Void);
		}

		public static void WriteNanoflow(this Nanoflow nanoflow, JsonWriter writer, IExportContext context)
		{
			// The writer service must supply both the optional parameters and the instruction
			// list; the order here is the order of keys in the output.
			var writerService = DIContainer.ServiceLocator.ObsoleteResolve<INanoflowWriter>();

			writer.WriteStartObject();
			writer.WriteProperty("name", nanoflow.Identifier.FullName);
			writerService.WriteNanoflowOptionalParameters(nanoflow, writer);
			writer.WritePropertyName("instructions");
			writerService.WriteNanoflow(nanoflow, writer, context);
			writer.WriteEndObject();
		}
	}
}
