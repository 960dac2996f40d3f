using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Extensibility.Model;
using MicroflowBase = Zenranix.Modeler.Microflows.MicroflowBase;
using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using DataType = Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes.DataType;
using IMicroflowAction = Zenranix.StudioPro.ExtensionsAPI.Model.Microflows.IMicroflowAction;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// Creates and edits the microflows of the app model for extensions (the Extensions API's
    /// microflow service, not the IDE's own), through the IDE's own microflow model.
    /// </summary>
    [Service]
    public class MicroflowService : IMicroflowService
    {
        private static MicroflowBase MicroflowOf(IMicroflow microflow) => (MicroflowBase)ExtensionModel.OriginalOf(microflow);

        /// <summary>
        /// A start event and an end event joined by a flow, then the parameters and the return type
        /// the microflow has, as a new microflow of the IDE gets them.
        /// </summary>
        public void Initialize(IMicroflow microflow, params (string name, DataType dataType)[] parameters)
        {
            var original = (MicroflowBase)ExtensionModel.OriginalToChange(microflow);
            original.Init();
            original.InitParametersAndReturnType(parameters.Select(parameter => new NameAndType(parameter.name, ExtensionModel.DataTypeOf(parameter.dataType))).ToList(), original.ReturnType);
        }

        public IMicroflow CreateMicroflow(IModel model, IFolderBase container, string name, MicroflowReturnValue returnValue = null, params (string name, DataType dataType)[] parameters) =>
            throw ExtensionServices.NoAppModel();

        /// <summary>
        /// The activities in the flow from the start event, in their order, each as the IDE inserts an
        /// action on a flow; false when the microflow has no start event with a flow out.
        /// </summary>
        public bool TryInsertAfterStart(IMicroflow microflow, params IActivity[] activities)
        {
            var original = (MicroflowBase)ExtensionModel.OriginalToChange(microflow);
            Microflows.IMicroflowObject previous = original.GetAll<Microflows.StartEvent>().FirstOrDefault();
            foreach (var activity in activities.Select(activity => (Microflows.MicroflowObject)ExtensionModel.OriginalOf(activity)))
            {
                var flow = original.GetSequenceFlows().FirstOrDefault(f => f.Origin == previous);
                if (flow == null)
                {
                    return false;
                }

                original.ObjectCollection.AddMicroflowObject(activity, flow.GetMiddlePoint());
                flow.InsertExistingMicroflowObject(activity);
                previous = activity;
            }

            original.Postprocess();
            return previous != null;
        }

        public bool TryInsertBeforeActivity(IActivity insertBeforeActivity, params IActivity[] activities) => throw ExtensionServices.NoAppModel();

        public IReadOnlyList<IMicroflowParameterObject> GetParameters(IMicroflow microflow) => throw ExtensionServices.NoAppModel();

        /// <summary>
        /// Every activity of the microflow, those in its loops included.
        /// </summary>
        public IReadOnlyList<IActivity> GetAllMicroflowActivities(IMicroflow microflow) =>
            (IReadOnlyList<IActivity>)ExtensionModel.ModelOf(microflow).Wrap(MicroflowOf(microflow).GetAll<Microflows.Activity>(), typeof(IReadOnlyList<IActivity>));

        /// <summary>
        /// In one transaction of the model: the rename the extension makes, then the variable renamed
        /// wherever the action's microflow uses it.
        /// </summary>
        public void UpdateActionAfterRename(IModel model, IMicroflowAction microflowAction, Func<(string oldName, string newName)> rename)
        {
            using var transaction = model.StartTransaction("Rename variable");
            var (oldName, newName) = rename();
            ((Microflows.Actions.IMicroflowAction)ExtensionModel.OriginalToChange(microflowAction)).GetMicroflow().RenameVariable(oldName, newName);
            transaction.Commit();
        }

        /// <summary>
        /// Whether a predefined variable or one the microflow defines has the name, case ignored (as the
        /// IDE's unique variable names are found).
        /// </summary>
        public bool IsVariableNameInUse(IMicroflow microflow, string variableName)
        {
            var original = MicroflowOf(microflow);
            return original.PredefinedVariables.Select(variable => variable.Name).Concat(original.GetVariableNames()).ContainsIgnoreCase(variableName);
        }
    }
}
