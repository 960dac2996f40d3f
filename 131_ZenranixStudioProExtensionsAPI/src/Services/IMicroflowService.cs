using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.StudioPro.ExtensionsAPI.Services;

public interface IMicroflowService
{
    /// <summary>
    /// Parameters are given as name and type pairs, in the order they should appear.
    /// </summary>
    void Initialize(IMicroflow microflow, params (string name, DataType dataType)[] parameters);
    IMicroflow CreateMicroflow(IModel model, IFolderBase container, string name, MicroflowReturnValue returnValue = null, params (string name, DataType dataType)[] parameters);
    /// <summary>
    /// Returns false when the activities could not be inserted, so callers check the result before
    /// relying on the placement.
    /// </summary>
    bool TryInsertAfterStart(IMicroflow microflow, params IActivity[] activities);
    bool TryInsertBeforeActivity(IActivity insertBeforeActivity, params IActivity[] activities);
    IReadOnlyList<IMicroflowParameterObject> GetParameters(IMicroflow microflow);
    IReadOnlyList<IActivity> GetAllMicroflowActivities(IMicroflow microflow);

    /// <summary>
    /// The rename function is a callback that yields the old and new names, so the pair is produced
    /// only when the update runs.
    /// </summary>
    void UpdateActionAfterRename(IModel model, IMicroflowAction microflowAction, Func<(string oldName, string newName)> rename);

    /// <summary>
    /// Returns true if the variable name is used in the microflow context
    /// </summary>
    /// <param name="microflow">The microflow context</param>
    /// <param name="variableName">The variable name to validate</param>
    /// <returns><see cref="bool"/></returns>
    bool IsVariableNameInUse(IMicroflow microflow, string variableName);
}
