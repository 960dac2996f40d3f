// Stand-in for HotChocolate.Types (package HotChocolate.Types): the GraphQL types and the
// descriptors through which a schema's object, input and enum types are described.
using System;
using System.Collections.Generic;
using HotChocolate.Language;

namespace HotChocolate.Types
{
    /// <summary>A GraphQL type as a field, argument or input field refers to it.</summary>
    public interface IType
    {
        /// <summary>The reference in GraphQL syntax, e.g. "Int!".</summary>
        string Print();
    }

    /// <summary>A named scalar; the ones the GraphQL specification does not define are declared in the schema.</summary>
    public abstract class ScalarType : IType
    {
        private static readonly HashSet<string> specifiedScalars = new HashSet<string> { "Int", "Float", "String", "Boolean", "ID" };

        protected ScalarType(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public bool IsSpecifiedByGraphQL => specifiedScalars.Contains(Name);

        public string Print() => Name;
    }

    public sealed class IntType : ScalarType
    {
        public IntType() : base("Int") { }
    }

    public sealed class LongType : ScalarType
    {
        public LongType() : base("Long") { }
    }

    public sealed class DecimalType : ScalarType
    {
        public DecimalType() : base("Decimal") { }
    }

    public sealed class BooleanType : ScalarType
    {
        public BooleanType() : base("Boolean") { }
    }

    public sealed class StringType : ScalarType
    {
        public StringType() : base("String") { }
    }

    public sealed class DateTimeType : ScalarType
    {
        public DateTimeType() : base("DateTime") { }
    }

    public class NonNullType : IType
    {
        public NonNullType(IType type)
        {
            // Wrapping a type that is already non-null is accepted in this stub and prints as, for
            // example, "Int!!", whereas HotChocolate's NonNullType throws ArgumentException for
            // that.
            Type = type ?? throw new ArgumentNullException(nameof(type));
        }

        public IType Type { get; }

        public string Print() => Type.Print() + "!";
    }

    public class NonNullType<T> : NonNullType where T : IType, new()
    {
        public NonNullType() : base(new T()) { }
    }

    /// <summary>
    /// An enum type described by a callback; the callback runs once, when the schema is created
    /// or the type is first printed.
    /// </summary>
    public class EnumType : IType
    {
        private readonly Action<IEnumTypeDescriptor> configure;
        private EnumTypeDescriptor definition;

        public EnumType(Action<IEnumTypeDescriptor> configure)
        {
            this.configure = configure ?? throw new ArgumentNullException(nameof(configure));
        }

        internal EnumTypeDescriptor Definition
        {
            get
            {
                if (definition == null)
                {
                    var descriptor = new EnumTypeDescriptor();
                    configure(descriptor);
                    definition = descriptor;
                }
                return definition;
            }
        }

        public string Name => Definition.TypeName;

        public string Print() => Name;
    }

    public interface IObjectTypeDescriptor
    {
        IObjectTypeDescriptor Name(string value);
        IObjectTypeDescriptor Description(string value);
        IObjectFieldDescriptor Field(string name);
    }

    public interface IObjectFieldDescriptor
    {
        IObjectFieldDescriptor Description(string value);
        IObjectFieldDescriptor Argument(string name, Action<IArgumentDescriptor> argument);
        IObjectFieldDescriptor Type<TOutputType>() where TOutputType : IType, new();
        IObjectFieldDescriptor Type(IType type);
        IObjectFieldDescriptor Type(ITypeNode typeNode);
        IObjectFieldDescriptor Resolve(object constantResult);
    }

    public interface IArgumentDescriptor
    {
        IArgumentDescriptor Description(string value);
        IArgumentDescriptor Type<TInputType>() where TInputType : IType, new();
        IArgumentDescriptor Type(ITypeNode typeNode);
    }

    public interface IInputObjectTypeDescriptor
    {
        IInputObjectTypeDescriptor Name(string value);
        IInputObjectTypeDescriptor Description(string value);
        IInputFieldDescriptor Field(string name);
    }

    public interface IInputFieldDescriptor
    {
        IInputFieldDescriptor Description(string value);
        /// <summary>The field's type in GraphQL syntax, e.g. "SortOrder" or "[Int!]".</summary>
        IInputFieldDescriptor Type(string typeSyntax);
    }

    public interface IEnumTypeDescriptor
    {
        IEnumTypeDescriptor Name(string value);
        IEnumTypeDescriptor Description(string value);
        IEnumValueDescriptor Value(string value);
    }

    public interface IEnumValueDescriptor
    {
        IEnumValueDescriptor Description(string value);
    }

    internal sealed class ArgumentDescriptor : IArgumentDescriptor
    {
        public ArgumentDescriptor(string name)
        {
            ArgumentName = name;
        }

        public string ArgumentName { get; }
        public string ArgumentDescription { get; private set; }
        public string TypeSyntax { get; private set; }
        /// <summary>Null when the type was given as syntax.</summary>
        public IType ArgumentType { get; private set; }

        public IArgumentDescriptor Description(string value)
        {
            ArgumentDescription = value;
            return this;
        }

        public IArgumentDescriptor Type<TInputType>() where TInputType : IType, new()
        {
            ArgumentType = new TInputType();
            TypeSyntax = ArgumentType.Print();
            return this;
        }

        public IArgumentDescriptor Type(ITypeNode typeNode)
        {
            ArgumentType = null;
            TypeSyntax = typeNode.Print();
            return this;
        }
    }

    internal sealed class ObjectFieldDescriptor : IObjectFieldDescriptor
    {
        private IType type;
        private string typeSyntax;

        public ObjectFieldDescriptor(string name)
        {
            FieldName = name;
        }

        public string FieldName { get; }
        public string FieldDescription { get; private set; }
        public List<ArgumentDescriptor> Arguments { get; } = new List<ArgumentDescriptor>();
        public object ConstantResult { get; private set; }

        /// <summary>Null when no type was given.</summary>
        public string TypeSyntax => type != null ? type.Print() : typeSyntax;

        /// <summary>The types this field and its arguments refer to, for the schema's scalar declarations.</summary>
        public IEnumerable<IType> ReferencedTypes
        {
            get
            {
                if (type != null)
                    yield return type;
                foreach (var argument in Arguments)
                    if (argument.ArgumentType != null)
                        yield return argument.ArgumentType;
            }
        }

        public IObjectFieldDescriptor Description(string value)
        {
            FieldDescription = value;
            return this;
        }

        public IObjectFieldDescriptor Argument(string name, Action<IArgumentDescriptor> argument)
        {
            var descriptor = new ArgumentDescriptor(name);
            // A null argument callback throws NullReferenceException in this stub, where
            // HotChocolate's descriptor throws ArgumentNullException.
            argument(descriptor);
            Arguments.Add(descriptor);
            return this;
        }

        /// <summary>
        /// This stub creates the output type with new() on the spot, so the type needs a public
        /// parameterless constructor. HotChocolate's descriptor only records a type reference that
        /// the schema resolves later.
        /// </summary>
        public IObjectFieldDescriptor Type<TOutputType>() where TOutputType : IType, new()
        {
            return Type(new TOutputType());
        }

        public IObjectFieldDescriptor Type(IType type)
        {
            this.type = type;
            typeSyntax = null;
            return this;
        }

        public IObjectFieldDescriptor Type(ITypeNode typeNode)
        {
            type = null;
            typeSyntax = typeNode.Print();
            return this;
        }

        public IObjectFieldDescriptor Resolve(object constantResult)
        {
            ConstantResult = constantResult;
            return this;
        }
    }

    internal sealed class ObjectTypeDescriptor : IObjectTypeDescriptor
    {
        public string TypeName { get; private set; }
        public string TypeDescription { get; private set; }
        public List<ObjectFieldDescriptor> Fields { get; } = new List<ObjectFieldDescriptor>();

        public IObjectTypeDescriptor Name(string value)
        {
            TypeName = value;
            return this;
        }

        public IObjectTypeDescriptor Description(string value)
        {
            TypeDescription = value;
            return this;
        }

        public IObjectFieldDescriptor Field(string name)
        {
            // Each call adds a new field, so the same name given twice gives two entries.
            // HotChocolate's descriptor instead returns the field already described under that
            // name.
            var field = new ObjectFieldDescriptor(name);
            Fields.Add(field);
            return field;
        }
    }

    internal sealed class InputFieldDescriptor : IInputFieldDescriptor
    {
        public InputFieldDescriptor(string name)
        {
            FieldName = name;
        }

        public string FieldName { get; }
        public string FieldDescription { get; private set; }
        public string TypeSyntax { get; private set; }

        public IInputFieldDescriptor Description(string value)
        {
            FieldDescription = value;
            return this;
        }

        public IInputFieldDescriptor Type(string typeSyntax)
        {
            TypeSyntax = typeSyntax;
            return this;
        }
    }

    internal sealed class InputObjectTypeDescriptor : IInputObjectTypeDescriptor
    {
        public string TypeName { get; private set; }
        public string TypeDescription { get; private set; }
        public List<InputFieldDescriptor> Fields { get; } = new List<InputFieldDescriptor>();

        public IInputObjectTypeDescriptor Name(string value)
        {
            TypeName = value;
            return this;
        }

        public IInputObjectTypeDescriptor Description(string value)
        {
            TypeDescription = value;
            return this;
        }

        public IInputFieldDescriptor Field(string name)
        {
            var field = new InputFieldDescriptor(name);
            Fields.Add(field);
            return field;
        }
    }

    internal sealed class EnumValueDescriptor : IEnumValueDescriptor
    {
        public EnumValueDescriptor(string value)
        {
            Value = value;
        }

        public string Value { get; }
        public string ValueDescription { get; private set; }

        public IEnumValueDescriptor Description(string value)
        {
            ValueDescription = value;
            return this;
        }
    }

    internal sealed class EnumTypeDescriptor : IEnumTypeDescriptor
    {
        public string TypeName { get; private set; }
        public string TypeDescription { get; private set; }
        public List<EnumValueDescriptor> Values { get; } = new List<EnumValueDescriptor>();

        public IEnumTypeDescriptor Name(string value)
        {
            TypeName = value;
            return this;
        }

        public IEnumTypeDescriptor Description(string value)
        {
            TypeDescription = value;
            return this;
        }

        public IEnumValueDescriptor Value(string value)
        {
            var enumValue = new EnumValueDescriptor(value);
            Values.Add(enumValue);
            return enumValue;
        }
    }
}
