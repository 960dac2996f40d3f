/*
 * Marks document object classes, and checks whether an object's runtime class carries the mark.
 */
using System;
using System.Reflection;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets;

[AttributeUsage(AttributeTargets.Class)]
public class ForbiddenOfflineAttribute : Attribute
{
    public static bool IsForbiddenOffline(IDocumentObject documentObject)
    {
        // Inherited by default, so subclasses of a marked class also count.
        return documentObject.GetType().GetCustomAttribute<ForbiddenOfflineAttribute>() != null;
    }
}
