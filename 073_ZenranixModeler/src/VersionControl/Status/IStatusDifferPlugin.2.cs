/*
 * RegisterAll plugin contract that pairs a capability check with finding the selectable element
 * for an Mpr object.
 */
using Zenranix.Common;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;

namespace Zenranix.Modeler.VersionControl.Status
{
  [RegisterAll]
  public interface IStatusDifferPlugin
  {
    bool CanGetSelectableElement(MprObject mprObject);

    /// <summary>
    /// path is a mutable List, so an implementation can append to it.
    /// </summary>
    MprObject GetSelectableElement(
      MprObject mprObject,
      IEnumerable<MprObject> containers,
      List<string> path);
  }
}
