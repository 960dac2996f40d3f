using Zenranix.Modeler.Common;
namespace Zenranix.Modeler.Projects.ProjectExplorers;

using System;
using System.Collections.Generic;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;

/// <summary>
/// The node that will be displayed in project explorer representing everything related to the protected modules.
/// </summary>
internal class ProtectedModulesNode : ProjectExplorerNode
{
    /// <summary>
    /// The dummy unit is static, so Id stays the same across every instance and every tree rebuild.
    /// </summary>
    private static readonly IStorageUnit dummyUnit = new DummyUnit("Protected modules dummy unit");

    /// <summary>
    /// The node is not draggable, has no post-icon, and keeps its children sorted.
    /// </summary>
    public ProtectedModulesNode(IExplorerOperations explorerOperations, ProjectExplorerTreeInfo info, IList<IProjectExplorerNode> children)
        : base(explorerOperations, dummyUnit, "Add-ons", EtoIcons.AddOnModule, false, children, info, "", false, true, null, true)
    {
    }

    public override Guid Id => dummyUnit.ID;

    /// <summary>
    /// The add-ons group cannot be renamed or deleted.
    /// </summary>
    public override void Rename(){}

    public override bool CanDelete() => false;

    public override void Delete(IEnumerable<INamedDocument> selectedDocuments)
    {
        // Purposefully left empty; no-op.
    }
}
