/*
 * Extension helpers that turn a path into a reference. They reuse the current reference when its
 * path already equals the new one by object.Equals, and otherwise build a fresh one from the path;
 * a null path yields null.
 */
using Zenranix.Common;
using Zenranix.Modeler.DomainModels.Paths;

namespace Zenranix.Modeler.DomainModels.Refs
{
  public static class RefsUtil
  {
    public static AttributeRef FromPath(this AttributeRef currentValue, AttributePath newValue)
    {
      if (currentValue != null && object.Equals((object)currentValue.ToPath(), (object)newValue))
        return currentValue;
      return newValue?.ToRef();
    }

    public static EntityRef FromPath(this EntityRef currentValue, EntityPath newValue)
    {
      if (currentValue != null && object.Equals((object)currentValue.ToPath(), (object)newValue))
        return currentValue;
      if (newValue == null)
        return null;
      return newValue.ToRef();
    }
  }
}
