using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Runtime.ModelGeneration
{
    /// <summary>
    /// Writes the runtime's Java model classes (the dev menus' "Generate ... Runtime model classes"):
    /// one file per model class or interface that the given assembly declares, under
    /// runtimePath/src/com/zenranix/model/&lt;namespace&gt;/, with a getter for each property
    /// that is deployed (not design-time only), marked @Override where the property says so.
    /// </summary>
    public static class ModelGenerator
    {
        private const string PackagePrefix = "com.zenranix.model.";

        public static void Generate(ITypeCache typeCache, string runtimePath, Assembly assembly, IProgressInfo info)
        {
            var types = typeCache.GetAllTypes().Where(t => t.Type.Assembly == assembly)
                .OrderBy(t => t.Attribute.QualifiedName, StringComparer.Ordinal).ToList();
            for (var i = 0; i < types.Count && !info.CancellationPending; i++)
            {
                var type = types[i];
                info.ReportMessage("Generating " + type.Attribute.QualifiedName);
                info.ReportProgress(i, types.Count);
                var folder = Path.Combine(runtimePath, "src", Package(type).Replace('.', Path.DirectorySeparatorChar));
                Directory.CreateDirectory(folder);
                File.WriteAllText(Path.Combine(folder, type.Attribute.Name + ".java"), GenerateClass(typeCache, type));
            }
            info.ReportProgress(types.Count, types.Count);
        }

        private static string Package(ICachedType type) => PackagePrefix + type.Attribute.Namespace.ToLowerInvariant();

        private static string GenerateClass(ITypeCache typeCache, ICachedType type)
        {
            var isInterface = type.Attribute is ModelInterfaceAttribute;
            var interfaces = type.Type.GetInterfaces().Where(i => i != type.Type && IsDirect(type.Type, i))
                .Select(typeCache.FindCachedType).Where(t => t != null).Select(JavaName).ToList();
            var baseType = isInterface || type.Type.BaseType == null ? null : typeCache.FindCachedType(type.Type.BaseType);

            var java = new StringBuilder();
            java.AppendLine("package " + Package(type) + ";").AppendLine();
            java.AppendLine("// Generated from the model " + (isInterface ? "interface " : "class ") + type.Attribute.QualifiedName + "; do not edit.");
            java.Append("public " + (isInterface ? "interface " : type.Type.IsAbstract ? "abstract class " : "class ") + type.Attribute.Name);
            if (baseType != null) java.Append(" extends " + JavaName(baseType));
            if (interfaces.Any()) java.Append((isInterface ? " extends " : " implements ") + string.Join(", ", interfaces));
            java.AppendLine().AppendLine("{");

            foreach (var property in type.GetProperties(StoragePropertyType.All, StorageMoment.Deploy, includeInherited: false))
            {
                var name = property.Attribute.Name ?? property.Property.Name;
                var javaType = JavaType(typeCache, property);
                var getter = "get" + char.ToUpperInvariant(name[0]) + name.Substring(1) + "()";
                if (isInterface)
                {
                    java.AppendLine("\t" + javaType + " " + getter + ";");
                    continue;
                }
                var field = char.ToLowerInvariant(name[0]) + name.Substring(1);
                java.AppendLine("\tprivate " + javaType + " " + field + ";");
                if (property.Attribute.JavaGetterIsOverride) java.AppendLine("\t@Override");
                java.AppendLine("\tpublic " + javaType + " " + getter + " { return " + field + "; }").AppendLine();
            }
            return java.AppendLine("}").ToString();
        }

        // An interface the type names itself, not one that comes with its base type or another interface.
        private static bool IsDirect(Type type, Type candidate) =>
            (type.BaseType == null || !candidate.IsAssignableFrom(type.BaseType))
            && !type.GetInterfaces().Any(other => other != candidate && candidate.IsAssignableFrom(other));

        private static string JavaName(ICachedType type) => Package(type) + "." + type.Attribute.Name;

        private static string JavaType(ITypeCache typeCache, ICachedProperty property)
        {
            var element = JavaElementType(typeCache, property.ElementType, property.IsList);
            return property.IsList ? "java.util.List<" + element + ">" : element;
        }

        private static string JavaElementType(ITypeCache typeCache, Type type, bool boxed)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(bool)) return boxed ? "Boolean" : "boolean";
            if (type == typeof(int)) return boxed ? "Integer" : "int";
            if (type == typeof(long)) return boxed ? "Long" : "long";
            if (type == typeof(double) || type == typeof(float)) return boxed ? "Double" : "double";
            if (type == typeof(decimal)) return "java.math.BigDecimal";
            if (type == typeof(DateTime)) return "java.util.Date";
            var cached = typeCache.FindCachedType(type);
            // Everything else (text, enumerations, identifiers and other values kept as text).
            return cached != null ? JavaName(cached) : "String";
        }
    }
}
