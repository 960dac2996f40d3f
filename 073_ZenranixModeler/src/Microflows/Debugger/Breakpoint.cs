/*
 * Keeps per-object debugger breakpoints for the open project and keeps the stored list, the canvas
 * icon and the running debugger in step. Static helpers find an object's breakpoint by matching
 * its ID against the list from GetBreakpoints, then use it for drawing, menus, task actions,
 * checks, usages and variable lookups. Add, Remove, SetEnabled and SetCondition each change the
 * list or the instance and raise the project's structure-changed event. They then register or
 * unregister the breakpoint with the debugger UI, whose answer can overwrite Enabled.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using Zenranix.Modeler.Common.Tasks;

namespace Zenranix.Modeler.Microflows.Debugger
{
	/// <summary>
	/// Only ContainerID and Enabled carry JSON property names; Condition is marked JsonIgnore, so
	/// it is not serialized with them.
	/// </summary>
	internal class Breakpoint : IBreakpoint
	{
		public Breakpoint(Guid containerGuid, bool enabled)
		{
			ContainerID = containerGuid;
			Condition = null;
			Enabled = enabled;
		}

		/// <summary>
		/// Gives an empty container ID and an enabled breakpoint, which JSON deserialization can
		/// build before setting the marked properties.
		/// </summary>
		[UsedImplicitly]
		public Breakpoint() : this(Guid.Empty, true) {}

		/// <summary>
		/// JSON serialized property to determine the microflow object ID
		/// </summary>
		[JsonProperty("ContainerID")]
		[UsedImplicitly]
		public Guid ContainerID { get; private set; }

		/// <summary>
		/// Flag to determine whether or not breakpoint is enabled
		/// </summary>
		[JsonProperty("Enabled")]
		public bool Enabled { get; private set; }

		/// <summary>
		/// Boolean expression that determines whether or not to break on this object
		/// </summary>
		[JsonIgnore]
		public MicroflowExpression Condition { get; private set; }

		public static void PostprocessCondition(MicroflowObject obj)
		{
			var breakpoint = FindBreakpoint(obj);
			var condition = breakpoint?.Condition;
			condition?.PostProcess(GetBreakConditionContext(obj));
		}

		/// <summary>
		/// Returns the first breakpoint whose ContainerID equals the object's ID, or null when none
		/// matches or the list is empty.
		/// </summary>
		private static Breakpoint FindBreakpoint(MicroflowObject obj)
		{
			GetProject();
			return GetBreakpoints().Find(b => b.ContainerID == obj.ID);
		}

		public static void CollectUsages(MicroflowObject obj, UsagesInfo usages)
		{
			var breakpoint = FindBreakpoint(obj);
			breakpoint?.Condition?.CollectUsages(obj, usages, "Breakpoint condition");
		}

		/// <summary>
		/// Validates the microflow (expressions) for correctness concerning a breakpoint given an IMicroflowObject
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="problems"></param>
		public static void Check(MicroflowObject obj, IProblems problems)
		{
			var breakpoint = FindBreakpoint(obj);
			breakpoint?.Condition?.Check(obj, problems, "Breakpoint condition");
		}

		public static IEnumerable<Pointer<string>> GetVariables(MicroflowObject obj)
		{
			var currentValue = FindBreakpoint(obj);
			if (currentValue == null) { return Enumerable.Empty<Pointer<string>>(); }
			// The pointer reads and writes Condition on the found instance, so variable edits made
			// through it replace the stored condition.
			return MicroflowExpression.GetVariables(obj, PointerUtil.New<MicroflowExpression>(() => currentValue.Condition, v => currentValue.Condition = v));
		}

		private static readonly Image breakpointIcon = Icons.BreakpointWithSize(IconSize.Small);
		private static readonly Image conditionalBreakpointIcon = Icons.BreakpointConditionalWithSize(IconSize.Small);
		private static readonly Image skippedBreakpointIcon = Icons.SkipBreakpointWithSize(IconSize.Small);
		private static readonly Image skippedConditionalBreakpointIcon = Icons.SkipConditionalBreakpointWithSize(IconSize.Small);

		public static void DrawBreakpointImage(MicroflowObject obj, Graphics graphics, int x, int y)
		{
			var breakpoint = FindBreakpoint(obj);
			if (breakpoint != null)
			{
				graphics.DrawImage(breakpoint.GetImage(), x, y);
			}
		}

		/// <summary>
		/// Picks one of four icons: a disabled breakpoint gets a skip variant, and a non-null
		/// Condition picks the conditional variant in either state.
		/// </summary>
		public Image GetImage()
		{
			if (!Enabled)
			{
				return Condition != null ? skippedConditionalBreakpointIcon : skippedBreakpointIcon;
			}

			return Condition != null ? conditionalBreakpointIcon : breakpointIcon;
		}

		public static void AddContextMenuItems(MicroflowObject obj, List<MenuItemModel> items)
		{
			var breakpoint = FindBreakpoint(obj);
			var project = GetProject();
			if (breakpoint == null)
			{
				// The project is read when the menu is built, and that same instance is passed to
				// Add when the item is clicked.
				items.Add(new ActionMenuItemModel("Add breakpoint", () => Add(obj, project)));
			}
			else
			{
				items.Add(new ActionMenuItemModel("Remove breakpoint", breakpoint.Remove));
				// The label reflects Enabled when the menu is built, while the action reads
				// Enabled again when run and sets the opposite.
				items.Add(new ActionMenuItemModel(breakpoint.Enabled ? "Disable breakpoint" : "Enable breakpoint", () => breakpoint.SetEnabled(!breakpoint.Enabled)));
				items.Add(new ActionMenuItemModel("Edit breakpoint condition…", () => breakpoint.EditCondition(obj)));
			}
			if (Utility.DIContainer.ServiceLocator.Resolve<IDevSettingsProvider>().IsDevModeEnabled)
			{
				items.Add(new ActionMenuItemModel("Copy ID to clipboard (" + obj.ID + ")", () => Clipboard.SetText(obj.ID.ToString())));
			}
			items.Add(new SeparatorMenuItemModel());
		}

		public static void RegisterTasks(MicroflowObject obj, TaskRegistry registry)
		{
			// Mirrors AddContextMenuItems as actions under the breakpoint category, without the
			// trailing separator.
			registry.RegisterCategory("breakpoint", 2);
			var breakpoint = FindBreakpoint(obj);
			var project = GetProject();
			if (breakpoint == null)
			{
				registry.RegisterAction("Add breakpoint", Result.Success<Action>(() => Add(obj, project)), "breakpoint");
			}
			else
			{
				registry.RegisterAction("Remove breakpoint", Result.Success<Action>(breakpoint.Remove), "breakpoint");
				registry.RegisterAction(breakpoint.Enabled ? "Disable breakpoint" : "Enable breakpoint", Result.Success<Action>(() => breakpoint.SetEnabled(!breakpoint.Enabled)), "breakpoint");
				registry.RegisterAction("Edit breakpoint condition…", Result.Success<Action>(() => breakpoint.EditCondition(obj)), "breakpoint");
			}
			if (Utility.DIContainer.ServiceLocator.Resolve<IDevSettingsProvider>().IsDevModeEnabled)
			{
				registry.RegisterAction("Copy ID to clipboard (" + obj.ID + ")", Result.Success<Action>(() => Clipboard.SetText(obj.ID.ToString())), "breakpoint");
			}
		}

		public void EditCondition(IMicroflowObject obj)
		{
			// Condition changes only when the dialog returns OK; cancelling leaves both it and the
			// runtime untouched.
			using (var dlg = new EditExpressionForm("Edit Breakpoint Condition", GetBreakConditionContext(obj), Condition))
			{
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					SetCondition(dlg.Expression);
				}
			}
		}

		public static List<Breakpoint> GetBreakpoints()
		{
			// Gives a fresh empty list before the core is initialized or when the project has no
			// file path; otherwise the list comes from the settings for that path.
			if (!ModelerCore.IsInitialized) { return new List<Breakpoint>(); }
			var project = GetProject();
			var settings = Utility.DIContainer.ServiceLocator.Resolve<IModelerSettingsManager>().Settings;
			return string.IsNullOrEmpty(project?.FilePath) ? new List<Breakpoint>() : settings.GetBreakpoints(project.FilePath);
		}

		private static IMicroflowExpressionContext GetBreakConditionContext(IMicroflowObject obj)
		{
			// The context offers the object's scope variables and allows only a Boolean result.
			return obj.GetMicroflow().CreateExpressionContext(obj.ScopeVariables, new[] { DataType.Boolean });
		}

		private static void Add(IMicroflowObject obj, IProject project)
		{
			var client = Utility.DIContainer.ServiceLocator.Resolve<IDebuggerController>();
			var debuggerUI = Utility.DIContainer.ServiceLocator.Resolve<IDebuggerUI>();
			// A new breakpoint starts enabled only with no debugger connection or a local one, and
			// even then the debugger UI's answer decides whether it stays enabled.
			var enabled = !client.IsConnected || client.ConnectionMode == ConnectionMode.Local;
			if (enabled)
			{
				enabled = debuggerUI.AddBreakpoint(DebuggerBreakpoint.Create(obj, null));
			}
			GetBreakpoints().Add(new Breakpoint(obj.ID, enabled));
			project.RaiseStructureChanged();
		}

		public void Remove()
		{
			GetBreakpoints().Remove(this);
			GetProject().RaiseStructureChanged();
			RemoveBreakpointFromRuntime();
		}

		public void SetEnabled(bool newEnabled)
		{
			// Enabled is set before registering; AddBreakpointToRuntime may then set it back to
			// false if the debugger UI rejects the breakpoint.
			Enabled = newEnabled;
			GetProject().RaiseStructureChanged();
			if (newEnabled)
			{
				AddBreakpointToRuntime();
			}
			else
			{
				RemoveBreakpointFromRuntime();
			}
		}

		private void SetCondition(MicroflowExpression newCondition)
		{
			Condition = newCondition;
			GetProject().RaiseStructureChanged();

			// Removing and re-adding sends the new condition to the debugger; a disabled
			// breakpoint picks it up when next enabled, because AddBreakpointToRuntime builds from
			// Condition.
			if (Enabled)
			{
				RemoveBreakpointFromRuntime();
				AddBreakpointToRuntime();
			}
		}

		private void AddBreakpointToRuntime()
		{
			DebuggerBreakpoint debugBreakpoint = ToDebuggerBreakpoint();
			// Leaves Enabled unchanged when no microflow object matches ContainerID, because
			// Create then returns null.
			if (debugBreakpoint == null) { return; }
			var debuggerUI = Utility.DIContainer.ServiceLocator.Resolve<IDebuggerUI>();
			Enabled = debuggerUI.AddBreakpoint(debugBreakpoint);
		}

		private void RemoveBreakpointFromRuntime()
		{
			var debuggerUI = Utility.DIContainer.ServiceLocator.Resolve<IDebuggerUI>();
			debuggerUI.RemoveBreakpoint(ContainerID.ToString());
		}

		public DebuggerBreakpoint ToDebuggerBreakpoint()
		{
			var toolWindowManager = Utility.DIContainer.ServiceLocator.Resolve<IToolWindowManager>();
			var microflowObject = toolWindowManager.GetMicroflowObjectFromBreakpointID(ContainerID);
			return DebuggerBreakpoint.Create(microflowObject, Condition);
		}

		private static IProject GetProject()
		{
			return Utility.DIContainer.ServiceLocator.Resolve<IProjectManager>().Project;
		}
	}
}
