/*
 * A path of steps through an element tree, with a last step, checks for empty, parent and
 * parameter paths, and a runtime form. AddNameStep, AddStep and RemoveLastStep return a path
 * rather than void.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Integration
{
    public interface IElementPath
    {
        bool IsEmpty { get; }
        IReadOnlyList<IElementPathStep> Steps { get; }
        IElementPathStep LastStep { get; }
        bool IsParentPath { get; }
        bool IsParameterPath { get; }
        IElementPath AddNameStep(string name);
        IElementPath AddStep(IElementPathStep elementPathStep);
        IElementPath RemoveLastStep();
        string ToStorage();

        /// <summary>
        /// UsedImplicitly keeps code analysis from flagging this member as unused.
        /// </summary>
        [UsedImplicitly]
        string DebuggerDisplay { get; }

        string ToDisplayString();

        string FullPath { get; }
        IElementPath RuntimePath { get; }
        bool StartsWith(IElementPath path);
    }
}
