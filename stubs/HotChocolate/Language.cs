// Stand-in for HotChocolate.Language (package HotChocolate.Language): the type references that
// schema fields name, written as GraphQL type syntax.
namespace HotChocolate.Language
{
    public interface ITypeNode
    {
        /// <summary>The reference in GraphQL syntax, e.g. "[Order!]!".</summary>
        string Print();
    }

    public sealed class NamedTypeNode : ITypeNode
    {
        public NamedTypeNode(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public string Print() => Name;

        public override string ToString() => Print();
    }

    public sealed class ListTypeNode : ITypeNode
    {
        public ListTypeNode(ITypeNode type)
        {
            Type = type;
        }

        public ITypeNode Type { get; }

        public string Print() => "[" + Type.Print() + "]";

        public override string ToString() => Print();
    }

    public sealed class NonNullTypeNode : ITypeNode
    {
        public NonNullTypeNode(ITypeNode type)
        {
            Type = type;
        }

        public ITypeNode Type { get; }

        public string Print() => Type.Print() + "!";

        public override string ToString() => Print();
    }
}
