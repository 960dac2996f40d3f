using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
	#region Non-generic
	/// <summary>
	/// Identifies an <see cref="IIdentifiable"/> without the statically type information of the represented object.
	/// </summary>
	/// <see cref="Identifier{TIdentifiable}"/>
	[DebuggerDisplay("{" + nameof(DebuggerDisplay) + ", nq}")]
	public abstract class Identifier : IIdentifier
	{
		/// <summary>
		/// Parses a dotted full name into a chain of identifiers, outermost parent first. Example:
		/// with parent types P0 and P1, "A.B.C" builds P0("A"), then P1(P0, "B"), then T(P1, "C").
		/// An empty string yields null. A part count other than parentTypes.Length + 1 throws
		/// FormatException.
		/// </summary>
		protected static T FromString<T>(string text, params Type[] parentTypes) where T : Identifier
		{
			if(text == "")
				return null;

			Type identifierType = typeof(T);

			string[] idParts = text.Split('.');

			if(idParts.Length != parentTypes.Length + 1)
				throw new FormatException(string.Format("The text '{0}' is not a valid {1}.", text, identifierType.Name));

			Identifier identifier = null;

			for(int i = 0; i <= parentTypes.Length; i++)
			{
				// Last type is the identifier type itself (not a parent type)
				Type type = i < parentTypes.Length ? parentTypes[i] : identifierType;

				// The first type needs a (string) constructor. Each later type needs a (previous
				// identifier's runtime type, string) constructor.
				if(identifier == null)
					identifier = (Identifier)TypeUtil.InvokeConstructor(type, new[] { typeof(string) }, new[] { idParts[i] });
				else
					identifier = (Identifier)TypeUtil.InvokeConstructor(type, new[] { identifier.GetType(), typeof(string) }, new object[] { identifier, idParts[i] });
			}

			return (T)identifier;
		}

		private string name;

		protected Identifier(string name)
		{
			this.name = name;
		}

		private event Action ChangedAction;
		public virtual event Action Changed
		{
			add { ChangedAction += value; }
			remove { ChangedAction -= value; }
		}

		/// <summary>
		/// Gets or sets the name of the <see cref="IIdentifiable"/>. Signals <see cref="Changed"/> after value has changed.
		/// </summary>
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				// Changed fires only on a real change, by ordinal comparison, and after the new
				// name is stored.
				if(name != value)
				{
					name = value;

					// Signal change.
					if(ChangedAction != null)
						ChangedAction();
				}
			}
		}

		/// <summary>
		/// Joins the names from GetAllIdentifiers with dots. A base identifier yields just its own
		/// name.
		/// </summary>
		[UINameProperty]
		public string FullName => GetAllIdentifiers().Select(i => i.Name).Separated(".");

		public virtual void MakeIdenticalTo(IIdentifier newIdentifier)
		{
			Name = newIdentifier.Name;
		}

        public abstract Result<IIdentifiable> ResolveUntypedUncached(IHasContext context);

        public abstract Type ResolvedType { get; }
        
		/// <summary>
		/// Subclasses with parents list the whole chain here; this order is the order of FullName.
		/// </summary>
		public virtual IEnumerable<IIdentifier> GetAllIdentifiers()
		{
			yield return this;
		}

		public override bool Equals(object obj)
		{
			if(ReferenceEquals(null, obj))
				return false;

			if(ReferenceEquals(this, obj))
				return true;

			// Equality needs the exact same runtime type and the same Name. Parent identifiers are
			// not compared here.
			if(obj.GetType() != GetType())
				return false;

			var identifier = (Identifier)obj;
			return Equals(Name, identifier.Name);
		}

		public override int GetHashCode()
		{
			// Hashes the mutable Name, so renaming an identifier while it is a hash key breaks
			// lookup.
			return Name.GetHashCode();
		}

		/// <summary>
		/// Goes through object.Equals: two nulls are equal, and one null side is unequal without
		/// calling the override.
		/// </summary>
		public static bool operator ==(Identifier left, Identifier right)
		{
			return Equals(left, right);
		}

		public static bool operator !=(Identifier left, Identifier right)
		{
			return !(left == right);
		}

		public override string ToString()
		{
			return FullName;
		}

		/// <summary>
		/// Returns the full name in untyped (non-generic) format.
		/// </summary>
		[ToStorage]
		public string ToStorage() => FullName;
        
		// For better debugger visibility
		public virtual string DebuggerDisplay => $"{(string.IsNullOrEmpty(Name) ? "[noname]" : Name)} ({GetType().Name.Replace("Identifier", "")})";
	}
	#endregion

	/// <summary>
	/// Identifies an <see cref="IIdentifiable"/> with the statically type information of the represented object.
	/// </summary>
	[DebuggerDisplay("{" + nameof(DebuggerDisplay) + ", nq}")]
	[TypeConverter(typeof(IdentifierConverter))]
	public abstract class Identifier<TIdentifiable> : Identifier, IIdentifier<TIdentifiable> where TIdentifiable : class, IIdentifiable
	{
		protected Identifier(string name) : base(name) {}

		#region Resolving

		/// <summary>
		/// Resolves the described <see cref="IIdentifiable"/>.
		/// </summary>
		/// <param name="context"><see cref="IHasContext"/> implementing object.</param>
		public IResult<TIdentifiable> ResolveUncached(IHasContext context)
        {
            // An untyped failure keeps its message. A resolved object of another type becomes a
            // type-mismatch failure.
            var result = ResolveUntypedUncached(context);
            if (!result.Successful)
                return Result.Failure<TIdentifiable>(result.ErrorMessage);

            var thing = result.Value as TIdentifiable;
            if (thing == null)
                return Result.Failure<TIdentifiable>("not of type {0} '{1}'", Description.Type(typeof(TIdentifiable), true), this);

            return Result.Success(thing);
		}
        
		/// <summary>
		/// Checks if the specified identifier can be resolved.
		/// </summary>
		public bool IsValid(IHasContext context) =>
			this.ResolveUntyped(context) != null;
		#endregion
		
		
		/// <summary>
		/// Checks if a single object is returned. Otherwise an error is returned to indicate ambiguos or deleted objects.
		/// </summary>
		protected Result<T> VerifySingle<T>(IEnumerable<T> _namedObjects) where T : INamedObject
		{
			// Enumerates once, so the count and the element come from the same pass. No match
			// reads as deleted; more than one reads as ambiguous.
			var namedObjects = _namedObjects.ToArray();
			
			switch(namedObjects.Length)
			{
				case 0:
					return Result.Failure<T>("no longer exists.");
				case 1:
					return Result.Success(namedObjects[0]);
				default:
					string typeDescription = Description.Type(typeof(TIdentifiable), true);
					return Result.Failure<T>("is ambiguous. It is not allowed to have more than one " + typeDescription + " '" + Name + "'.");
			}
		}
        
		public override Type ResolvedType => typeof(TIdentifiable);
	}

	/// <summary>
	/// A rename of an identifier.
	/// </summary>
	public sealed class IdentifierRename
	{
		private readonly Identifier oldIdentifier;
		private readonly Identifier newIdentifier;

		public IdentifierRename(Identifier oldIdentifier, Identifier newIdentifier)
		{
			this.oldIdentifier = oldIdentifier;
			this.newIdentifier = newIdentifier;
		}

		public Identifier OldIdentifier {
			get { return oldIdentifier; }
		}

		public Identifier NewIdentifier {
			get { return newIdentifier; }
		}

		public override string ToString()
		{
			return string.Format("Rename {0} '{1}' to '{2}'.", Description.Type(oldIdentifier, true), oldIdentifier, newIdentifier);
		}

		#region Equals/GetHashCode
		private bool Equals(IdentifierRename other)
		{
			// Both sides are compared by Identifier equality, that is, by runtime type and name.
			return oldIdentifier.Equals(other.oldIdentifier) && newIdentifier.Equals(other.newIdentifier);
		}

		public override bool Equals(object obj)
		{
			if(ReferenceEquals(null, obj))
				return false;

			if(ReferenceEquals(this, obj))
				return true;

			return obj is IdentifierRename && Equals((IdentifierRename)obj);
		}

		public override int GetHashCode()
		{
			// Lets the multiplication wrap instead of throwing in checked builds. A rename and its
			// reverse generally hash differently.
			unchecked
			{
				return (oldIdentifier.GetHashCode() * 397) ^ newIdentifier.GetHashCode();
			}
		}
		#endregion
	}
}
