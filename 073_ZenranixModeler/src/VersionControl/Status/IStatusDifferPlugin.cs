using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;

namespace Zenranix.Modeler.VersionControl.Status
{
    /// <summary>
    /// Plugin for <seealso cref="StatusDiffer"/>, this interface will be automatically registered on start up of the modeler by <seealso cref="MxAssembly"/>.
    /// To create a plugin create a class that inherits this interface and place it where the MxAssembly can find it.
    /// </summary>
    [RegisterAll]
    public interface IStatusDifferPlugin
    {
        /// <summary>
        /// Guards GetSelectableElement. Plugins are picked per object, so return true only for
        /// objects this plugin handles.
        /// </summary>
        bool CanGetSelectableElement(MprObject mprObject);
        MprObject GetSelectableElement(MprObject mprObject, IEnumerable<MprObject> containers, List<string> path);
    }

}
