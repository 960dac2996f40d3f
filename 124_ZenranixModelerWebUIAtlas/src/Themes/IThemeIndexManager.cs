/*
 * Reloads a project's theme index and exposes the problems and warnings found.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.WebUI.Atlas.Themes
{
    public interface IThemeIndexManager
    {
        IList<ProblemDescription> Problems { get; }
        IList<ProblemDescription> Warnings { get; }
        void Reload(IProject project);
    }
}
