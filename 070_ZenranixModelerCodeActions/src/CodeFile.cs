/*
 * Models a source file identified by its owning module and a sequence of name parts. The parts are
 * joined with dots to form the qualified name, or with path separators plus an extension to form a
 * relative path. Subclasses supply the actual path through GetRelativeFilePath. They can extend
 * equality and hashing through OtherEquals and GetOtherHashCode, so two files are equal only when
 * the parts, the module and any subclass extras all match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Zenranix.Common;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.CodeActions
{
	public abstract class CodeFile
	{
		public CodeFile ([NotNull]IModule module, [NotNull]IEnumerable<string> qualifiedNameParts)
		{
			Module = module ?? throw new ArgumentNullException("module");
			if (qualifiedNameParts == null) throw new ArgumentNullException("qualifiedNameParts");

			// ToArray takes a snapshot, so later changes to the caller's sequence don't alter this
			// file's identity. An empty sequence is accepted here but makes QualifiedName throw
			// later.
			this.qualifiedNameParts = qualifiedNameParts.ToArray();
		}

		public IModule Module { get; }

		public string QualifiedName
		{
			get { return GetQualifiedName(qualifiedNameParts); }
		}

		public static string GetQualifiedName(string[] qualifiedNameParts)
		{
			if (qualifiedNameParts == null || qualifiedNameParts.Length == 0) throw new ArgumentException("qualifiedNameParts should have at least one item");
			return string.Join(".", qualifiedNameParts);
		}

		protected static string GetFilePath (string[] qualifiedNameParts, string fileExtension)
		{
			if (qualifiedNameParts == null || qualifiedNameParts.Length == 0) throw new ArgumentException("qualifiedNameParts should have at least one item");
			// With parts {"a","b","C"} and extension "ext", this gives a/b/C.ext where '/' is the
			// separator.
			return Path.Combine(qualifiedNameParts) + "." + fileExtension;
		}

		public abstract string GetRelativeFilePath ();

		private bool Equals(CodeFile other)
		{
			// Reached only from Equals(object) after the type test, so other is never null here.
			return qualifiedNameParts.SequenceEqual(other.qualifiedNameParts) && object.Equals(Module, other.Module) && OtherEquals(other);
		}

		protected virtual bool OtherEquals (CodeFile other)
		{
			return true;
		}

		public override bool Equals(object obj)
		{
			if (obj == null) return false;

			return (obj is CodeFile) && this.Equals((CodeFile)obj);
		}

		protected virtual int GetOtherHashCode(int hashCode)
		{
			return hashCode;
		}

		public override int GetHashCode()
		{
			// Each part is folded in order by multiplying by 397 and xoring, so {a,b} and {b,a}
			// usually hash differently. Subclass state is mixed in before the module.
			var hashCode = qualifiedNameParts?.Aggregate(0, (h, part) => (h*397) ^ (part?.GetHashCode() ?? 0)) ?? 0;
			hashCode = GetOtherHashCode(hashCode);
			hashCode = (hashCode*397) ^ (Module?.GetHashCode() ?? 0);

			return hashCode;
		}

		protected readonly string[] qualifiedNameParts;
	}
}
