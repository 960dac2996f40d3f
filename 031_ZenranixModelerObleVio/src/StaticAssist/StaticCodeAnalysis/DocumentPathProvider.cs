/*
 * Builds a readable path string for a document object. An object that is IIdentifiable yields its
 * identifier string. Otherwise the path is built by recursing up the container chain, with each
 * level shown as its name followed by its runtime type name in parentheses. Levels are joined with
 * " < ", so the innermost element comes first. Names are read by reflection, falling back to the
 * object's ID, and failures while reading the identifier or a name property are logged as warnings
 * rather than rethrown.
 */
using System;
using System.Reflection;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis
{
    internal static class DocumentPathProvider
    {
        private const string NAME = "Name";
        private const string DOCUMENTATION = "Documentation";

        public static string GetFullPath(IDocumentObject obj)
        {
            if (obj != null)
            {
                return GetPathForIDocumentObject(obj);
            }
            else
            {
                return obj.ID.ToString();
            }
        }

        private static string GetPathForIDocumentObject(IDocumentObject obj)
        {
            // The identifier is tried first; if its getter throws, the warning is logged and the
            // container-based path below is used instead.
            if (obj is IIdentifiable && (obj as IIdentifiable) != null)
            {
                try
                {
                    return (obj as IIdentifiable).Identifier.ToString();
                }
                catch (Exception e)
                {
                    logger.Log(LogLevel.Warn, "An error occurred when getting an identifier.", e);
                }
            }

            // Example: an object named "Save" of type Microflow inside a container named "Orders"
            // of type Module with no container of its own gives "Save (Microflow) < Orders
            // (Module)". Each level, the container included, must be a StorageObject for the cast
            // to succeed.
            return obj.GetUntypedContainer() == null
                ? GetPathForStorageObject((StorageObject)obj)
                : string.Format("{1} < {0}", GetPathForIDocumentObject(obj.GetUntypedContainer()), GetPathForStorageObject((StorageObject)obj));
        }

        private static string GetPathForStorageObject(StorageObject so)
        {
            return $"{GetName(so)} ({so.GetType().Name})";
        }

        private static string GetName(StorageObject so)
        {
            try
            {
                // A public Name property wins over Documentation, and the value must be a string
                // for the cast below.
                var property = so.GetType().GetProperty(NAME) ?? so.GetType().GetProperty(DOCUMENTATION);
                if (property != null && property.CanRead)
                {
                    return (string)property.GetValue(so, null);
                }
            }
            catch (TargetInvocationException e)
            {
                logger.Log(LogLevel.Warn, "An error occurred when getting Name or Documentation property.", e);
            }

            // Used when neither property exists, the property is not readable, or its getter
            // threw.
            return so.ID.ToString();
        }

        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
    }
}
