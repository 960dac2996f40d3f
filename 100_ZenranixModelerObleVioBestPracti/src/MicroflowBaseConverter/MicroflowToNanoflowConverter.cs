using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.MicroflowBaseConverter;

/// <summary>
/// Makes a nanoflow of a microflow: a nanoflow of the same name and return type in the same folder,
/// and the microflow's objects (parameters, activities, loops with their bodies, events) with their
/// flows, moved or copied into it. The MXP006 fix (NanoflowCreator) uses it.
/// </summary>
[Service]
internal class MicroflowToNanoflowConverter : IMicroflowToNanoflowConverter
{
    public string GetTargetName() => "Nanoflow";

    /// <summary>
    /// The nanoflow takes the microflow's place: its objects move and the microflow leaves its folder.
    /// </summary>
    public void Convert(Microflow microflowBase)
    {
        var nanoflow = CreateTargetMicroflowBase(microflowBase);
        CopyOrMoveFlowObjects(microflowBase, nanoflow, true);
        var folder = microflowBase.GetFolderBase();
        folder.RemoveDocument(microflowBase);
        folder.AddDocument(nanoflow, true);
    }

    public void Duplicate(Microflow microflowBase)
    {
        var nanoflow = CreateTargetMicroflowBase(microflowBase);
        CopyOrMoveFlowObjects(microflowBase, nanoflow, false);
        microflowBase.GetFolderBase().AddDocument(nanoflow, true);
    }

    /// <summary>
    /// A copy is taken of a copy of the microflow, so the microflow keeps its own objects.
    /// </summary>
    public void CopyOrMoveFlowObjects(Microflow currentMicroflowBase, Nanoflow newMicroflowBase, bool move)
    {
        var source = move ? currentMicroflowBase : (Microflow)currentMicroflowBase.GetCopy();
        var flows = source.Flows.ToList();
        var objects = source.ObjectCollection.Objects.ToList();
        flows.ForEach(source.RemoveFlow);
        foreach (var microflowObject in objects)
        {
            ((IMicroflowObjectCollectionInternal)source.ObjectCollection).RemoveMicroflowObject(microflowObject);
            newMicroflowBase.ObjectCollection.AddMicroflowObject(microflowObject);
        }
        flows.ForEach(newMicroflowBase.AddFlow);
    }

    public Nanoflow CreateTargetMicroflowBase(Microflow microflowBase)
    {
        return new Nanoflow(microflowBase.Container, microflowBase.Name) { ReturnType = microflowBase.ReturnType };
    }
}
