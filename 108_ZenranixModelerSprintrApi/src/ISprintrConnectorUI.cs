/*
 * Contract for a UI connector that exposes a read-only project list and two refresh operations,
 * one of them reporting progress.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Sprintr.Api
{
    public interface ISprintrConnectorUI
    {
        IReadOnlyList<ISprintrProject> Projects { get; }

        void RefreshProjectsWithProgress();
        void RefreshProjects();
    }
}
