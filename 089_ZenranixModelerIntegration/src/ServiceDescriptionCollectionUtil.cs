/*
 * Adds lookup extension methods to a WSDL ServiceDescriptionCollection that return null in place
 * of any exception thrown by the collection's GetBinding, GetMessage or GetPortType call.
 */
using System;
using System.Web.Services.Description;
using System.Xml;

namespace Zenranix.Modeler.Integration;

internal static class ServiceDescriptionCollectionUtil
{

    /// <summary>
    /// Every exception type is caught, not just a missing-name case, so callers must treat a null
    /// result as "not found or failed".
    /// </summary>
    static T ExceptionToNull<T>(Func<T> func)
        where T : class
    {
        try
        {
            return func();
        }
        catch (Exception)
        {
            return null;
        }
    }

    public static Binding FindBinding(this ServiceDescriptionCollection collection, XmlQualifiedName name)
    {
        return ExceptionToNull(() => collection.GetBinding(name));
    }

    public static Message FindMessage(this ServiceDescriptionCollection collection, XmlQualifiedName name)
    {
        return ExceptionToNull(() => collection.GetMessage(name));
    }

    public static PortType FindPortType(this ServiceDescriptionCollection collection, XmlQualifiedName name)
    {
        return ExceptionToNull(() => collection.GetPortType(name));
    }

}
