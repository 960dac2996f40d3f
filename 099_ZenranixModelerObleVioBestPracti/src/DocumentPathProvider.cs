/*
 * Builds a readable path string for a document object, used as the FullPath of stored locations.
 * An identifiable object is rendered as its identifier. Otherwise it becomes "Name (TypeName)",
 * falling back to a Documentation property or its ID. The path of its container is appended after
 * " < ", so an X of type Foo inside Y of type Bar reads "X (Foo) < Y (Bar)".
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot;

internal static class DocumentPathProvider
{
    private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
    private const string NAME = "Name";
    private const string DOCUMENTATION = "Documentation";

    public static string GetFullPath(IDocumentObject? obj)
    {
        if (obj != null)
        {
            return GetPathForIDocumentObject(obj);
        }

        return obj.ID.ToString();
    }

    private static string GetPathForIDocumentObject(IDocumentObject obj)
    {
        if (obj is IIdentifiable identifiable)
        {
            try
            {
                // If reading the identifier throws, the error is logged and the name-based path
                // below is used instead.
                return identifiable.Identifier.ToString()!;
            }
            catch (Exception e)
            {
                logger.Log(LogLevel.Error, "An error occurred when getting an identifier.", e);
            }
        }

        // Recurses up the container chain until an object without a container. Each container can
        // again be resolved through its own identifier.
        return obj.GetUntypedContainer() == null
            ? GetPathForStorageObject((StorageObject)obj)
            : $"{GetPathForStorageObject((StorageObject)obj)} < {GetPathForIDocumentObject(obj.GetUntypedContainer())}";
    }

    private static string GetPathForStorageObject(StorageObject so)
    {
        return $"{GetName(so)} ({so.GetType().Name})";
    }

    private static string GetName(this StorageObject so)
    {
        try
        {
            // Name is preferred; Documentation is only used when the type has no Name property at
            // all.
            var nameOrDocProperty = so.GetType().GetProperty(NAME) ?? so.GetType().GetProperty(DOCUMENTATION);
            if (nameOrDocProperty != null && nameOrDocProperty.CanRead)
            {
                return (string)nameOrDocProperty.GetValue(so, null)!;
            }
        }
        catch (System.Reflection.TargetInvocationException e)
        {
            logger.Log(LogLevel.Error, "An error occurred when getting Name or Documentation property.", e);
        }

        return so.ID.ToString();
    }
}
