using System;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
    /// <summary>
    /// A kind of element that can be placed on a page: a C# widget class, or a plugin widget type.
    /// Widget types are registered and looked up by it, so implementations compare by value.
    /// </summary>
    public interface IElementType
    {
    }

    /// <summary>
    /// The kind of element a C# class is.
    /// </summary>
    public sealed class CSharpElementType : IElementType
    {
        public CSharpElementType(Type cSharpType)
        {
            CSharpType = cSharpType;
        }

        public Type CSharpType { get; }

        public override bool Equals(object obj)
        {
            return obj is CSharpElementType other && other.CSharpType == CSharpType;
        }

        public override int GetHashCode()
        {
            return CSharpType?.GetHashCode() ?? 0;
        }

        public override string ToString()
        {
            return CSharpType?.Name ?? "";
        }
    }
}
