/*
 * Extension methods for microflows and their objects. They check a flow's parameter and return
 * types against expected ones, find the object that defines a named variable, and follow sequence
 * flows past disabled activities to reach an enabled origin or destination. Lookup helpers find
 * objects, flows and object collections by ID. These helpers descend into loop bodies through
 * GetAllMicroflowObjects(true) and GetAll<LoopedActivity>. No state is kept between calls; each
 * method reads the model afresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.ProtectedModules;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using System.Diagnostics.CodeAnalysis;

namespace Zenranix.Modeler.Microflows {
	public static class MicroflowExtension {
		/// <summary>
		/// Checks run in a fixed order and the first mismatch returns a Failure: parameter count,
		/// then the type of the single parameter, then the return type. For example, declared types
		/// [] against a flow with one parameter fails with "should not have parameters".
		/// </summary>
		public static Result CheckSignature(this MicroflowBase flow, IList<DataType> declaredParameterTypes, DataType declaredReturnType) {
			Validate.Argument(declaredParameterTypes.Count <= 1, "declaredParameterTypes should contain at most one element");

			var actualParameters = flow.GetParameters();

			if (actualParameters.Count != declaredParameterTypes.Count) {
				return Result.Failure(
					declaredParameterTypes.Count == 0 ? "{0} should not have parameters".I18n(Description.Type(flow)) : "{0} should have one parameter of type {1}".I18n(Description.Type(flow), declaredParameterTypes[0])
					);
			}


			if (actualParameters.Count == 1) {
				// Note the direction: the declared type must be usable as the actual parameter's
				// type.
				if (!declaredParameterTypes[0].CanBeUsedAs(flow, actualParameters[0].Type)) {
					return Result.Failure("{0} parameter '{1}' should be of type {2}.", Description.Type(flow), actualParameters[0].Name, declaredParameterTypes[0]);
				}
			}

			// An unknown declared return type skips the return check, so any return type passes.
			if (declaredReturnType.IsKnown) {
				if (!flow.ReturnType.CanBeUsedAs(flow, declaredReturnType)) {
					return Result.Failure("{0} return type should be {1}.", Description.Type(flow), declaredReturnType);
				}
			}

			return Result.Success();
		}

		/// <summary>
		/// Returns the first object, in GetAllMicroflowObjects(true) order and including loop
		/// bodies, that defines a variable with exactly this name, paired with a changeable
		/// Variable. Blank names give None. Names of predefined variables also give None, since no
		/// object defines them.
		/// </summary>
		public static Option<(IMicroflowObject, Variable)> FindVariableSource(this MicroflowBase flow, string name) {
			if (String.IsNullOrWhiteSpace(name)) {
				return Option.None;
			}

			var predefined = flow.PredefinedVariables.FirstOrDefault(v => v.Name == name);

			if (predefined != null) {
				return Option.None;
			}

			foreach (var microflowObject in flow.GetAllMicroflowObjects(true)) {
				var def = VariableSourceUtil.GetVariableDefinition(microflowObject);
				if (def != null && def.Name == name) {
					return Option.Some((microflowObject, new Variable(def.Name, def.DataType, allowChanges: true)));
				}
			}

			return Option.None;
		}

		public static ErrorHandlingType GetDefaultErrorHandlingType(this IMicroflowObject microflowObject) {
			// Objects in a Nanoflow default to Abort; objects in any other document default to
			// Rollback.
			return microflowObject.GetDocument() is Nanoflow ? ErrorHandlingType.Abort : ErrorHandlingType.Rollback;
		}

		public static bool IsInsideLoop(this IMicroflowObject microflowObject) {
			// True when the collection holding the object belongs to a LoopedActivity, which also
			// holds for an object in the inner loop of nested loops.
			return microflowObject.Container.Container is LoopedActivity;
		}


		public static bool IsDisabled(this IMicroflowObject obj) {
			// Only an ActionActivity can be disabled; every other object type counts as enabled.
			return obj is ActionActivity { Disabled: true };
		}

		/// <summary>
		/// Walks backwards along the first incoming sequence flow of each disabled object until it
		/// reaches an enabled one or one with no incoming flows; other incoming flows are ignored.
		/// Example: A (enabled) to B (disabled) to C (disabled): from C the walk reaches B, then A,
		/// and returns true.
		/// </summary>
		public static bool HasEnabledOrigin(this IMicroflowObject microflowObject) {
			if (!microflowObject.IsDisabled()) {
				return true;
			}

			if (microflowObject.GetIncomingSequenceFlows().Count == 0) {
				return false;
			}

			var origin = microflowObject;
			var incomingFlows = origin.GetIncomingSequenceFlows();
			while (incomingFlows.Count > 0 && origin.IsDisabled()) {
				origin = incomingFlows.First().Origin;
				incomingFlows = origin.GetIncomingSequenceFlows();
			}

			return !origin.IsDisabled();
		}

		public static bool HasEnabledDestination(this IMicroflowObject microflowObject) {
			return microflowObject.FindEnabledDestination() is not null;
		}

		/// <summary>
		/// Mirror of the origin walk. It follows the first outgoing sequence flow and returns the
		/// first enabled object reached, or null; an enabled object returns itself.
		/// </summary>
		public static IMicroflowObject? FindEnabledDestination(this IMicroflowObject microflowObject) {
			if (!microflowObject.IsDisabled()) {
				return microflowObject;
			}

			// If the object has outgoing flows but GetOutgoingSequenceFlows(true) returns none,
			// the loop does not run and the result is still null.
			if (microflowObject.GetOutgoingFlows().Count == 0) {
				return null;
			}

			var destination = microflowObject;
			var outgoingFlows = destination.GetOutgoingSequenceFlows(true);
			while (outgoingFlows.Count > 0 && destination.IsDisabled()) {
				destination = outgoingFlows.First().Destination;
				outgoingFlows = destination.GetOutgoingSequenceFlows(true);
			}

			return !destination.IsDisabled() ? destination : null;
		}

		public static bool IsInProtectedModule(this MicroflowBase flow) {
			// A null module gives false through the "== true" comparison.
			return flow.GetModule()?.ProtectedModule.HasValue == true;
		}
		public static bool TryGetMicroflowObject(this MicroflowBase microflow, Guid id, [NotNullWhen(true)] out IMicroflowObject? microflowObject) =>
			microflow.TryGetMicroflowObject<IMicroflowObject>(id, out microflowObject);

		/// <summary>
		/// Linear search over all objects, loops and their bodies included; returns the first
		/// object of type T with this ID.
		/// </summary>
		public static bool TryGetMicroflowObject<T>(this MicroflowBase microflow, Guid id, [NotNullWhen(true)] out T? microflowObject) where T : IMicroflowObject {
			microflowObject = microflow
				.GetAllMicroflowObjects(true)
				.OfType<T>()
				.FirstOrDefault(o => o.ID == id);
			return microflowObject is not null;
		}

		public static bool TryGetFlow(this MicroflowBase microflow, Guid id, [NotNullWhen(true)] out Flow? flow) =>
			microflow.TryGetFlow<Flow>(id, out flow);

		public static bool TryGetFlow<T>(this MicroflowBase microflow, Guid id, [NotNullWhen(true)] out T? flow) where T : Flow {
			// Only the microflow's own Flows list is searched.
			flow = microflow.Flows.OfType<T>().FirstOrDefault(f => f.ID == id);
			return flow is not null;
		}

		/// <summary>
		/// Checks the microflow's own collection first, then each looped activity's collection;
		/// gives null and false when no ID matches.
		/// </summary>
		public static bool TryGetCollection(this MicroflowBase microflow, Guid containerId, [NotNullWhen(true)] out IMicroflowObjectCollection? objectCollection) {
			if (containerId == microflow.ObjectCollection.ID) {
				objectCollection = microflow.ObjectCollection;
				return true;
			}

			foreach (var microflowObject in microflow.GetAll<LoopedActivity>()) {
				if (microflowObject.ObjectCollection.ID == containerId) {
					objectCollection = microflowObject.ObjectCollection;
					return true;
				}
			}

			objectCollection = null;
			return false;
		}
	}
}
