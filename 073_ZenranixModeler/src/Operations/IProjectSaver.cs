/*
 * Saves a project to an mpr file path in a chosen database format and returns a Result.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Operations
{
    public interface IProjectSaver
    {   
        /// <summary>
        /// Units to exclude are identified by Guid, and both optional arguments default to null.
        /// </summary>
        Result SaveProject(IProject project, string mprFilePath, DatabaseFormat databaseFormat, ISet<Guid> unitsToExclude = null, IProgressInfo info = null);
    }
}
