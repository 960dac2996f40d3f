using System;
using System.Collections.Generic;
using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.Services;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// Creates and edits the microflows of the app model for extensions (the Extensions API's
    /// microflow service, not the IDE's own); the microflows come from the app model, which the IDE
    /// does not give extensions yet.
    /// </summary>
    [Service]
    public class MicroflowService : IMicroflowService
    {
        public void Initialize(IMicroflow microflow, params (string name, DataType dataType)[] parameters) => throw ExtensionServices.NoAppModel();

        public IMicroflow CreateMicroflow(IModel model, IFolderBase container, string name, MicroflowReturnValue returnValue = null, params (string name, DataType dataType)[] parameters) =>
            throw ExtensionServices.NoAppModel();

        public bool TryInsertAfterStart(IMicroflow microflow, params IActivity[] activities) => throw ExtensionServices.NoAppModel();

        public bool TryInsertBeforeActivity(IActivity insertBeforeActivity, params IActivity[] activities) => throw ExtensionServices.NoAppModel();

        public IReadOnlyList<IMicroflowParameterObject> GetParameters(IMicroflow microflow) => throw ExtensionServices.NoAppModel();

        public IReadOnlyList<IActivity> GetAllMicroflowActivities(IMicroflow microflow) => throw ExtensionServices.NoAppModel();

        public void UpdateActionAfterRename(IModel model, IMicroflowAction microflowAction, Func<(string oldName, string newName)> rename) =>
            throw ExtensionServices.NoAppModel();

        public bool IsVariableNameInUse(IMicroflow microflow, string variableName) => throw ExtensionServices.NoAppModel();
    }
}
