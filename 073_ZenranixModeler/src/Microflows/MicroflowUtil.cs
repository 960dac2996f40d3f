using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Common;
using Zenranix.Modeler.Microflows.Analytics;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Zenranix.Modeler.Microflows
{
    /// <summary>
    /// Utility methods for dealing with microflows.
    /// </summary>
    public static class MicroflowUtil
    {
        /// <summary>
        /// Creates a map of all microflow calls found in the microflow to the microflow object that performs the call.
        /// Includes the source microflow mapped to the source itself, followed by the microflows that are called directly
        /// by the source microflow.
        /// </summary>
        /// <param name="microflow">The source microflow.</param>
        /// <param name="source">The source of the map.</param>
        public static IDictionary<IDocumentObject, IMicroflowBase> GetReachableMicroflows(this IMicroflowBase microflow, IDocumentObject source)
        {
            // The source maps to the microflow itself so the side effect check also covers the
            // actions of the source microflow.
            var map = new Dictionary<IDocumentObject, IMicroflowBase> {{source, microflow}};
            foreach (var mfObject in microflow.GetAll<ActionActivity>())
            {
                var microflowCallAction = mfObject.Action as MicroflowCallAction;
                // Call actions with no target microflow are skipped, so calls without a target
                // never enter the map.
                if (microflowCallAction?.MicroflowCall.Microflow != null)
                {
                    var callMicroflow = microflowCallAction.MicroflowCall.Microflow;
                    // Dictionary.Add throws if the same key is added twice; each activity is added
                    // once, and the source key is assumed to differ from the activities.
                    map.Add(mfObject, callMicroflow);
                }
            }
            return map;
        }

        /// <summary>
        /// Checks if all microflows or actions found in the map are side effect free, and adds a problem if this is not true.
        /// The microflows in the map must be obtained using the <see cref="GetReachableMicroflows"/>.
        /// </summary>
        /// <param name="rootSource">The microflow object that contains the first microflowCallAction in the chain.</param>
        /// <param name="microflowsCalls">A map of all microflow objects in a chain of microflow calls, pointing to all microflows in that chain.</param>
        /// <param name="problems">The problems container to add problems to.</param>
        /// <param name="why">The reason why the microflow needs to be side effect free.</param>
        public static void CheckSideEffectFree(IDocumentObject rootSource, IDictionary<IDocumentObject, IMicroflowBase> microflowsCalls, IProblems problems, string why)
        {
            // Throws KeyNotFoundException unless rootSource is a key in the map, as
            // GetReachableMicroflows guarantees for its source.
            string microflowCallName = microflowsCalls[rootSource].TypeAndName(true, true);

            foreach (var mapping in microflowsCalls)
            {
                IDocumentObject source = mapping.Key;
                // A callee that is not a MicroflowBase cannot be inspected, so the call itself is
                // reported as having side effects.
                var microflow = mapping.Value as MicroflowBase;
                if (microflow == null)
                {
                    problems.AddError(ProblemDescriptions.CE0120__MICROFLOW_WITH_SIDE_EFFECTS_NOT_ALLOWED_IN_OR_SUBFLOW_THEREOF_BECAUSE(microflowCallName, why)).At(source);
                }
                else
                {
                    foreach (var action in microflow.GetAll<ActionActivity>())
                    {
                        MicroflowAction microflowAction = action.Action;
                        if (microflowAction != null && microflowAction.HasSideEffect == true)
                        {
                            // Errors are attached to the calling object, not the action, and one
                            // error is added per side effect action found.
                            problems.AddError(ProblemDescriptions.CE0121__ACTION_WITH_SIDE_EFFECTS_NOT_ALLOWED_IN_OR_SUBFLOW_THEREOF_BECAUSE(microflowCallName, why)).At(source);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks whether the given microflow's signature matches the given parameter and return types.
        /// </summary>
        /// <param name="microflow">A microflow or nanoflow.</param>
        /// <param name="declaredParameterTypes">The list of parameter types, which should be empty or have one element.</param>
        /// <param name="declaredReturnType">The return type of the microflow.</param>
        /// <returns>The <see cref="Result"/> indicating the success or the failure description.</returns>
        public static Result CheckSignature(this IMicroflow microflow, List<DataType> declaredParameterTypes, DataType declaredReturnType)
        {
            return CheckSignature(microflow as MicroflowBase, declaredParameterTypes, declaredReturnType);
        }

        /// <summary>
        /// Registers an action in the add menu that places a microflow object of the given type in a microflow or an IMicroflowLoop.
        /// </summary>
        /// <param name="addMenu">The context object.</param>
        /// <param name="gridLocation">The grid point where the user clicked.</param>
        /// <param name="category">The category of the microflow action.</param>
        /// <param name="microflowObjectType">The associated microflow object type.</param>
        /// <param name="caption">The caption of the microflow object.</param>
        /// <param name="icon">The icon of the microflow object.</param>
        public static void RegisterAction(this IMicroflowOrLoop microflowOrLoop, TaskRegistry addMenu, Point gridLocation, string category, Type microflowObjectType, string caption, Image icon)
        {
            var microflow = microflowOrLoop.GetMicroflow();
            // Object types the flow kind does not allow get no menu entry at all; for nanoflows
            // this excludes InheritanceSplit and ErrorEvent.
            if (!microflow.MicroflowObjectIsAllowed(microflowObjectType))
                return;

            addMenu.RegisterAction(caption, Result.Success<Action>(delegate
            {
                // The object is created with the owning flow's collection, but is placed in the
                // loop's collection when the click was inside a loop.
                MicroflowObject o = (MicroflowObject)TypeUtil.InvokeConstructor(microflowObjectType, new Type[] {typeof (MicroflowObjectCollection)}, new object[] {microflow.ObjectCollection});
                microflowOrLoop.ObjectCollection.AddMicroflowObject(o, new Rectangle(gridLocation, o.DefaultSize));
                Utility.DIContainer.ServiceLocator.Resolve<IMicroflowAnalyticsEventManager>().RegisterMicroflowObjectCreated(o);
            }), category, icon, Keys.None, false);
        }

        /// <summary>
        /// Checks whether the given microflow or nanoflow's signature match the given parameter and return types.
        /// </summary>
        /// <param name="flow">A microflow or nanoflow.</param>
        /// <param name="declaredParameterTypes">The list of parameter types, which should be empty or have one element.</param>
        /// <param name="declaredReturnType">The return type of the microflow or nanoflow.</param>
        /// <returns>The <see cref="Result"/> indicating the success or the failure description.</returns>
        public static Result CheckSignature(this MicroflowBase flow, IList<DataType> declaredParameterTypes, DataType declaredReturnType)
        {
            // At most one parameter is supported; more than one raises an argument error instead
            // of returning a failure.
            Validate.Argument(declaredParameterTypes.Count <= 1, @"declaredParameterTypes should contain at most one element");

            IList<IMicroflowParameter> parameters = flow.GetParameters();
            // A count mismatch fails first, so the type check below runs only when both counts are
            // 1.
            if (parameters.Count != declaredParameterTypes.Count)
            {
                string declaredParameterDescription = declaredParameterTypes.Count == 0
                    ? "not have parameters"
                    : "have one parameter of type " + declaredParameterTypes[0];
                return Result.Failure("{0} should {1}.", flow.Type(false), declaredParameterDescription);
            }
            if (parameters.Count == 1)
            {
                // Checks that the declared type can be used as the flow's own parameter type.
                if (!declaredParameterTypes[0].CanBeUsedAs(flow, parameters[0].Type))
                    return Result.Failure("{0} parameter '{1}' should be of type {2}.", flow.Type(false), parameters[0].Name, declaredParameterTypes[0]);
            }

            // An unknown declared return type means any return type is accepted.
            if (declaredReturnType.IsKnown)
            {
                if (!flow.ReturnType.CanBeUsedAs(flow, declaredReturnType))
                    return Result.Failure("{0} return type should be {1}.", flow.Type(false), declaredReturnType);
            }
            return Result.Success();
        }

        /// <summary>
        /// Returns a source in this microflow in which a variable with the specified name is declared, if it exists.
        /// </summary>
        public static Option<(IMicroflowObject, Variable)> FindVariableSource(this MicroflowBase flow, string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                return Option.None;

            // A predefined variable such as latestError in nanoflows has no declaring object, so
            // no source is returned.
            if (flow.PredefinedVariables.FirstOrDefault(v => v.Name == name) != null)
                return Option.None;

            // The first declaring object in enumeration order wins if a name is declared more than
            // once.
            foreach (IMicroflowObject microflowObject in flow.GetAllMicroflowObjects(true))
            {
                var definition = VariableSourceUtil.GetVariableDefinition(microflowObject);
                if (definition?.Name == name)
                    return Option.Some((microflowObject, new Variable(definition.Name, definition.DataType, true)));
            }

            return Option.None;
        }

        /// <summary>
        /// Gets the default error handling type for a microflow object, returning <see cref="ErrorHandlingType.Abort"/>
        /// if the microflow object is contained by a nanoflow and <see cref="ErrorHandlingType.Rollback"/> otherwise.
        /// </summary>
        public static ErrorHandlingType GetDefaultErrorHandlingType(this IMicroflowObject microflowObject)
        {
            return microflowObject.GetDocument() is Modeler.Microflows.Nanoflow
                ? ErrorHandlingType.Abort
                : ErrorHandlingType.Rollback;
        }

        public static bool IsInsideLoop(this IMicroflowObject microflowObject)
        {
            // Only the direct parent of the container is checked, so an object nested deeper
            // inside a loop is not detected.
            return microflowObject.Container.Container is Loops.LoopedActivity;
        }
    }
}
