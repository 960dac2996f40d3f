using System;
using System.Linq;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Storage.Mpr
{
    /// <summary>
    /// Readable texts for stored objects (status lists, breadcrumbs, conflict rows): the summary
    /// that a registered <see cref="ISummaryProvider"/> gives for the object's type, else the
    /// readable type name followed by the object's name where it has one ("Microflow 'Process'").
    /// firstCharToLower gives the form used inside a sentence ("change object action activity").
    /// </summary>
    public static class MprObjectSummaryExtensions
    {
        public static string GetSummary(this MprObject obj, bool firstCharToLower = false)
        {
            var type = FindType(obj);
            var entry = type == null ? null : FindSummaryEntry(type);
            string summary;
            if (entry != null)
            {
                summary = entry.GetSummary(obj);
            }
            else
            {
                var name = obj.Properties.Any(p => p.Name == "Name") ? obj.GetValue("Name") as string : null;
                summary = obj.GetTypeName(firstCharToLower) + (string.IsNullOrEmpty(name) ? "" : " '" + name + "'");
            }

            if (string.IsNullOrEmpty(summary))
                return summary;
            return (firstCharToLower ? char.ToLowerInvariant(summary[0]) : char.ToUpperInvariant(summary[0])) + summary.Substring(1);
        }

        /// <summary>
        /// The readable name of the object's type ("Action activity"); a type the model does not
        /// know reads as its stored name split into words.
        /// </summary>
        public static string GetTypeName(this MprObject obj, bool firstCharToLower = false)
        {
            var type = FindType(obj);
            if (type != null)
                return Description.Type(type, firstCharToLower);

            // "Microflows$ActionActivity" gives "Action activity".
            var name = obj.Type.Substring(obj.Type.LastIndexOf('$') + 1).DeCamelCase();
            return firstCharToLower ? name.ToLowerInvariant() : name;
        }

        static Type FindType(MprObject obj)
        {
            try
            {
                return Database.TypeCache.GetCachedType(obj.Type).Type;
            }
            catch (TypeCacheUnknownTypeException)
            {
                return null;
            }
        }

        static SummaryEntry FindSummaryEntry(Type type)
        {
            var entries = Utility.DIContainer.ServiceLocator.ResolveAll<ISummaryProvider>().SelectMany(p => p.GetSummaries()).ToList();
            // The entry of the type itself, else of its nearest base type that has one.
            for (var t = type; t != null; t = t.BaseType)
            {
                var entry = entries.FirstOrDefault(e => e.Type == t);
                if (entry != null)
                    return entry;
            }
            return null;
        }
    }
}
