/*
 * Describes one expected Java source file by module, qualified name parts and kind (action or
 * proxy). It turns the parts into a javasource-relative path with a .java extension and adds the
 * kind to equality and hashing.
 */
using System.Collections.Generic;
using System.IO;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Core;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions
{
    public class JavaFile : CodeFile
    {
        public JavaFile(JavaFileKind kind, [NotNull] IModule module, [NotNull] IEnumerable<string> qualifiedNameParts)
            : base(module, qualifiedNameParts)
        {
            this.Kind = kind;
        }

        /// <summary>
        /// Kind
        /// </summary>
        public JavaFileKind Kind { get; }

        /// <summary>
        /// Returns path of form 'javasource/actions/[moduleName]/.../*.java'
        /// </summary>
        public override string GetRelativeFilePath()
        {
            return Path.Combine("javasource", GetFilePath(qualifiedNameParts));
        }

        /// <summary>
        /// ToString implementation
        /// </summary>
        public override string ToString()
        {
            return $"{EnumUtil.GetCaption(Kind)} '{QualifiedName}' ({Module.Name})";
        }

        protected override bool OtherEquals(CodeFile other)
        {
            // The kind takes part in equality, so an action file and a proxy file with the same
            // module and name parts are not equal.
            return other is JavaFile && (Kind == ((JavaFile)other).Kind);
        }

        protected override int GetOtherHashCode(int hashCode)
        {
            unchecked
            {
                // Multiplying by 397 before XOR spreads the kind across the base hash, and
                // unchecked lets the product wrap instead of throwing on overflow.
                hashCode = (hashCode * 397) ^ (int)Kind;
                return hashCode;
            }
        }

        public static string GetFilePath(string[] qualifiedNameParts)
        {
            return CodeFile.GetFilePath(qualifiedNameParts, "java");
        }
    }
}
