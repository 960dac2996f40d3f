// Stand-in for the schema building and printing of the HotChocolate package: a schema is built
// from described types and printed as GraphQL schema definition language (SDL).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HotChocolate.Types;

namespace HotChocolate
{
    /// <summary>
    /// SchemaBuilder keeps the description callbacks and enum types it is given and runs them only
    /// in Create, which checks that every type has a name and that no name is used twice, then
    /// gathers the scalars that are not built into GraphQL; SchemaPrinter turns the resulting
    /// Schema into SDL text.
    /// </summary>
    public interface ISchema
    {
        string QueryTypeName { get; }
    }

    public interface ISchemaBuilder
    {
        ISchemaBuilder AddQueryType(Action<IObjectTypeDescriptor> configure);
        ISchemaBuilder AddObjectType(Action<IObjectTypeDescriptor> configure);
        ISchemaBuilder AddInputObjectType(Action<IInputObjectTypeDescriptor> configure);
        ISchemaBuilder AddEnumType(Action<IEnumTypeDescriptor> configure);
        ISchemaBuilder AddType(EnumType type);
        ISchema Create();
    }

    public class SchemaBuilder : ISchemaBuilder
    {
        private Action<IObjectTypeDescriptor> queryType;
        private readonly List<Action<IObjectTypeDescriptor>> objectTypes = new List<Action<IObjectTypeDescriptor>>();
        private readonly List<Action<IInputObjectTypeDescriptor>> inputObjectTypes = new List<Action<IInputObjectTypeDescriptor>>();
        private readonly List<EnumType> enumTypes = new List<EnumType>();

        public static SchemaBuilder New() => new SchemaBuilder();

        public ISchemaBuilder AddQueryType(Action<IObjectTypeDescriptor> configure)
        {
            queryType = configure;
            return this;
        }

        public ISchemaBuilder AddObjectType(Action<IObjectTypeDescriptor> configure)
        {
            objectTypes.Add(configure);
            return this;
        }

        public ISchemaBuilder AddInputObjectType(Action<IInputObjectTypeDescriptor> configure)
        {
            inputObjectTypes.Add(configure);
            return this;
        }

        public ISchemaBuilder AddEnumType(Action<IEnumTypeDescriptor> configure)
        {
            return AddType(new EnumType(configure));
        }

        public ISchemaBuilder AddType(EnumType type)
        {
            if (!enumTypes.Contains(type))
                enumTypes.Add(type);
            return this;
        }

        /// <summary>
        /// Runs every description callback. The query type is named "Query" unless its callback
        /// names it; a type without a name, or two types with one name, make the schema invalid.
        /// </summary>
        public ISchema Create()
        {
            var objects = new List<ObjectTypeDescriptor>();
            ObjectTypeDescriptor query = null;
            // Without a query type the schema is still built, and it prints without a schema
            // block; HotChocolate itself rejects a schema that has no query type when it is
            // created.
            if (queryType != null)
            {
                query = new ObjectTypeDescriptor();
                query.Name("Query");
                queryType(query);
                objects.Add(query);
            }
            foreach (var configure in objectTypes)
            {
                var descriptor = new ObjectTypeDescriptor();
                configure(descriptor);
                objects.Add(descriptor);
            }

            var inputs = new List<InputObjectTypeDescriptor>();
            foreach (var configure in inputObjectTypes)
            {
                var descriptor = new InputObjectTypeDescriptor();
                configure(descriptor);
                inputs.Add(descriptor);
            }

            var enums = enumTypes.Select(type => type.Definition).ToList();

            var names = objects.Select(o => o.TypeName).Concat(inputs.Select(i => i.TypeName)).Concat(enums.Select(e => e.TypeName)).ToList();
            if (names.Any(string.IsNullOrEmpty))
                throw new InvalidOperationException("A schema type has no name.");
            var duplicate = names.GroupBy(n => n).FirstOrDefault(g => g.Count() > 1);
            if (duplicate != null)
                throw new InvalidOperationException($"The schema has more than one type named '{duplicate.Key}'.");

            // Scalars are gathered only from object type fields, after non-null wrappers are
            // stripped, so a custom scalar used only by input object fields is never printed;
            // HotChocolate itself prints every scalar the schema contains.
            var scalars = objects.SelectMany(o => o.Fields).SelectMany(f => f.ReferencedTypes)
                .Select(Unwrap).OfType<ScalarType>()
                .Where(scalar => !scalar.IsSpecifiedByGraphQL)
                .Select(scalar => scalar.Name).Distinct().OrderBy(n => n, StringComparer.Ordinal).ToList();

            return new Schema(query?.TypeName, objects, inputs, enums, scalars);
        }

        private static IType Unwrap(IType type)
        {
            while (type is NonNullType nonNull)
                type = nonNull.Type;
            return type;
        }
    }

    internal sealed class Schema : ISchema
    {
        public Schema(string queryTypeName, List<ObjectTypeDescriptor> objectTypes, List<InputObjectTypeDescriptor> inputObjectTypes,
            List<EnumTypeDescriptor> enumTypes, List<string> scalarNames)
        {
            QueryTypeName = queryTypeName;
            ObjectTypes = objectTypes;
            InputObjectTypes = inputObjectTypes;
            EnumTypes = enumTypes;
            ScalarNames = scalarNames;
        }

        public string QueryTypeName { get; }
        public List<ObjectTypeDescriptor> ObjectTypes { get; }
        public List<InputObjectTypeDescriptor> InputObjectTypes { get; }
        public List<EnumTypeDescriptor> EnumTypes { get; }
        public List<string> ScalarNames { get; }
    }

    /// <summary>Prints a schema as SDL: the schema definition, then the types in the order they were added, then the scalars.</summary>
    public static class SchemaPrinter
    {
        public static string Print(ISchema schema)
        {
            // Only a schema made by SchemaBuilder.Create can be printed, because any other ISchema
            // fails this cast; HotChocolate prints any schema.
            var s = (Schema)schema;
            var parts = new List<string>();

            if (s.QueryTypeName != null)
                parts.Add("schema {\n  query: " + s.QueryTypeName + "\n}");

            foreach (var type in s.ObjectTypes)
            {
                var sb = new StringBuilder();
                AppendDescription(sb, type.TypeDescription, "");
                sb.Append("type ").Append(type.TypeName).Append(" {\n");
                foreach (var field in type.Fields)
                {
                    AppendDescription(sb, field.FieldDescription, "  ");
                    sb.Append("  ").Append(field.FieldName);
                    if (field.Arguments.Count > 0)
                        sb.Append('(').Append(string.Join(", ", field.Arguments.Select(a => a.ArgumentName + ": " + a.TypeSyntax))).Append(')');
                    sb.Append(": ").Append(field.TypeSyntax).Append('\n');
                }
                sb.Append('}');
                parts.Add(sb.ToString());
            }

            foreach (var type in s.InputObjectTypes)
            {
                var sb = new StringBuilder();
                AppendDescription(sb, type.TypeDescription, "");
                sb.Append("input ").Append(type.TypeName).Append(" {\n");
                foreach (var field in type.Fields)
                {
                    AppendDescription(sb, field.FieldDescription, "  ");
                    sb.Append("  ").Append(field.FieldName).Append(": ").Append(field.TypeSyntax).Append('\n');
                }
                sb.Append('}');
                parts.Add(sb.ToString());
            }

            foreach (var type in s.EnumTypes)
            {
                var sb = new StringBuilder();
                AppendDescription(sb, type.TypeDescription, "");
                sb.Append("enum ").Append(type.TypeName).Append(" {\n");
                foreach (var value in type.Values)
                {
                    AppendDescription(sb, value.ValueDescription, "  ");
                    sb.Append("  ").Append(value.Value).Append('\n');
                }
                sb.Append('}');
                parts.Add(sb.ToString());
            }

            parts.AddRange(s.ScalarNames.Select(name => "scalar " + name));

            return string.Join("\n\n", parts) + "\n";
        }

        /// <summary>One-line descriptions are quoted strings; descriptions with line breaks are block strings.</summary>
        private static void AppendDescription(StringBuilder sb, string description, string indent)
        {
            if (string.IsNullOrEmpty(description))
                return;
            if (description.Contains("\n") || description.Contains("\r"))
            {
                sb.Append(indent).Append("\"\"\"\n");
                foreach (var line in description.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n'))
                    sb.Append(indent).Append(line.Replace("\"\"\"", "\\\"\"\"")).Append('\n');
                sb.Append(indent).Append("\"\"\"\n");
            }
            else
            {
                sb.Append(indent).Append('"').Append(description.Replace("\\", "\\\\").Replace("\"", "\\\"")).Append("\"\n");
            }
        }
    }
}
