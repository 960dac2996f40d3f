using Newtonsoft.Json.Linq;
using System;
using System.Linq;

namespace Zenranix.Modeler.Storage.Mpr;

public static class MprObjectUtil
{
    /// <summary>
    /// Calls <paramref name="action"/> for this object obj and for all direct nested objects of obj (and so on).
    /// </summary>
    public static void ForEachObject(this MprObject obj, Action<MprObject> action)
    {
        action.Invoke(obj);
        // Primitive properties hold no nested objects, so only object and list properties are
        // walked.
        foreach (MprProperty propery in obj.Properties.Where(p => !p.IsPrimitive))
        {
            if (propery.IsList)
            {
                foreach (MprObject child in obj.GetObjects(propery.Name))
                {
                    ForEachObject(child, action);
                }
            }
            else
            {
                MprObject child = obj.GetObject(propery.Name);
                // A single-object property may be null, which stands for an empty pointer and has
                // nothing to visit.
                if (child == null)
                    continue;
                ForEachObject(child, action);
            }
        }
    }
}
