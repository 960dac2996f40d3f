/*
 * Defines internal copies of NullableAttribute and Microsoft.CodeAnalysis.EmbeddedAttribute for
 * this assembly's own use.
 */
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter |
        AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
    internal sealed partial class NullableAttribute : Attribute
    {
        /// <summary>
        /// A single flag is stored as a one-element array, so both constructors leave NullableFlags
        /// holding an array.
        /// </summary>
        public NullableAttribute(byte flag) => NullableFlags = new byte[1] { flag };
        public NullableAttribute(byte[] flags) => NullableFlags = flags;
    }
}

namespace Microsoft.CodeAnalysis
{
    internal sealed class EmbeddedAttribute : System.Attribute
    {
    }
}
