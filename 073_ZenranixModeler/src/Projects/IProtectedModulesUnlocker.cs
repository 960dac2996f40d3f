/*
 * Runs code with the implementation of protected modules unlocked, with or without a return value,
 * and both delegates are marked InstantHandle.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects
{
    using Zenranix.Modeler.Projects.ProjectExplorers;

    public interface IProtectedModulesUnlocker
    {
        void UnlockImplementation([InstantHandle] Action code);
        T UnlockImplementation<T>([InstantHandle] Func<T> code);
    }
}
