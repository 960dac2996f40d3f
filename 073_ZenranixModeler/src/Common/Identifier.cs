/*
 * Defines the base for named identifiers: a mutable Name with a change event, a dotted FullName
 * built from the parent chain, and equality by runtime type and Name. A FromString helper rebuilds
 * an identifier chain from that dotted text. Identifier<TIdentifiable> adds typed resolution on
 * top of the abstract untyped resolve, plus a check that a lookup matched exactly one object.
 * IdentifierConverter shows identifiers as their short Name, and IdentifierRename pairs an old and
 * a new identifier with value equality.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;

using Zenranix.Common.Util;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common;

[DebuggerDisplay("{DebuggerDisplay, nq}")]
public abstract class Identifier : IIdentifier
{
    private string name;

    /// <summary>
    /// Builds the chain from left to right. For text "Mod.Doc" and parentTypes [ModuleIdentifier],
    /// it calls ModuleIdentifier(string) with "Mod", then T(ModuleIdentifier, string) with that
    /// module and "Doc". Each type needs a constructor with exactly those parameter types, taking
    /// the previous link's runtime type first.
    /// </summary>
    protected static T FromString<T>(string text, params Type[] parentTypes) where T : Identifier
    {
        // Empty text means no identifier and yields null rather than an exception.
        if (text == "")
            return null;

        var type = typeof(T);

        var parts = text.Split('.');
        // The part count must equal the chain length, so a name containing a dot, or text missing
        // a parent, throws FormatException.
        if (parts.Length != parentTypes.Length + 1)
            throw new FormatException(string.Format("The text '{0}' is not a valid {1}.", text, type.Name));

        Identifier id = null;
        for (var i = 0; i <= parentTypes.Length; i++)
        {
            var currentType = i < parentTypes.Length ? parentTypes[i] : type;

            if (id == null)
            {
                id = (Identifier)TypeUtil.InvokeConstructor(currentType, new[] { typeof(string) }, parts[i]);
            }
            else
            {
                id = (Identifier)TypeUtil.InvokeConstructor(currentType, new[] { id.GetType(), typeof(string) }, id, parts[i]);
            }
        }
        return (T)id;
    }

    protected Identifier(string name)
    {
        this.name = name;
    }

    /// <summary>
    /// Backing delegate for Changed; subclasses reach it through base.Changed.
    /// </summary>
    private event Action ChangedAction;

    public virtual event Action Changed
    {
        add
        {
            this.ChangedAction += value;
        }
        remove
        {
            this.ChangedAction -= value;
        }
    }

    public string Name
    {
        get
        {
            return this.name;
        }
        set
        {
            // Assigning the current name does nothing and raises no event.
            if (this.name == value)
                return;

            this.name = value;

            if (this.ChangedAction != null)
            {
                this.ChangedAction();
            }
    }
    }

    [UINameProperty]
    public string FullName
    {
        // Joins the Name of every link with dots, outermost parent first, e.g. "Mod.Doc".
        // ToStorage writes this same text, and FromString reads it back.
        get { return GetAllIdentifiers().Select(i => i.Name).Separated("."); }
    }

    /// <summary>
    /// Copies only the name here; identifiers with parents extend this to copy the parent chain as
    /// well.
    /// </summary>
    public virtual void MakeIdenticalTo(IIdentifier newIdentifier)
    {
        this.Name = newIdentifier.Name;
    }

    /// <summary>
    /// A parentless identifier's chain is just itself.
    /// </summary>
    public virtual IEnumerable<IIdentifier> GetAllIdentifiers()
    {
        yield return this;
    }

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <returns>
    /// true if the current object is equal to the <paramref name="other" /> parameter; otherwise, false.
    /// </returns>
    /// <param name="obj">An object to compare with this object.</param>
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        // Identifiers of different concrete types never match, even when their names are the same.
        if (obj.GetType() != this.GetType())
            return false;

        var other = (Identifier)obj;

        // Uses static object.Equals on the names, so two null names compare equal.
        return Equals(this.Name, other.Name);
    }

    public override int GetHashCode()
    {
        // Rests on Name alone, matching what Equals compares at this level.
        return this.Name.GetHashCode();
    }

    /// <summary>
    /// Routes through object.Equals, so two nulls compare equal and the virtual Equals handles
    /// everything else.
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
        return this.FullName;
    }

    [ToStorage]
    public string ToStorage()
    {
        return this.FullName;
    }

    public abstract Result<IIdentifiable> ResolveUntypedUncached(IHasContext context);
    public abstract Result<IDocument> GetDocument(IHasContext context);

    public virtual string DebuggerDisplay
    {
        get
        {
            // For example, Name "Customer" on a ModuleIdentifier shows "Customer (Module)", and an
            // empty name shows "[noname]".
            return $"{(string.IsNullOrEmpty(Name) ? "[noname]" : Name)} ({GetType().Name.Replace("Identifier", "")})";
        }
    }

    public abstract Type ResolvedType { get; }
}

/// <summary>
/// Lets type-descriptor consumers show an identifier as its short Name rather than its dotted
/// FullName.
/// </summary>
public class IdentifierConverter : TypeConverter
{
    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
        if (destinationType == typeof(string))
        {
            // Null converts to an empty string; any other value is cast to Identifier and its Name
            // is returned.
            return value == null ? string.Empty : ((Identifier)value).Name;
        }

        return base.ConvertTo(context, culture, value, destinationType);
    }

    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
        if (destinationType == typeof(string))
        {
            return true;
        }

        return base.CanConvertTo(context, destinationType);
    }
}

/// <summary>
/// A base class used for identifiers.
/// </summary>
[DebuggerDisplay("{DebuggerDisplay, nq}")]
[TypeConverter(typeof(IdentifierConverter))]
public abstract class Identifier<TIdentifiable> : Identifier, IIdentifier<TIdentifiable> where TIdentifiable : class, IIdentifiable
{
    protected Identifier(string name) : base(name)
    {
    }

    /// <summary>
    /// Wraps the untyped resolve: a failure message is passed on, and a successful result of the
    /// wrong type becomes a localized failure naming the expected type.
    /// </summary>
    public IResult<TIdentifiable> ResolveUncached(IHasContext context)
    {
        var result = ResolveUntypedUncached(context);
        if (!result.Successful)
            return Result.Failure<TIdentifiable>(result.ErrorMessage);

        if (result.Value is not TIdentifiable identifiable)
            return Result.Failure<TIdentifiable>(Localizations.I18n("not of type {0} '{1}'", Description.Type(typeof(TIdentifiable))), this);

        return Result.Success(identifiable);
    }

    public bool IsValid(IHasContext context)
    {
        // Resolves through the context's project via IdentifierUtil.ResolveUntyped, so any resolve
        // that gives null counts as invalid.
        return this.ResolveUntyped(context) != null;
    }

    /// <summary>
    /// Turns a name lookup into a result. Zero matches means the object no longer exists, one is
    /// the success case, and two or more is reported as ambiguous, giving the type and this name.
    /// </summary>
    protected Result<T> VerifySingle<T>(IEnumerable<T> _namedObjects) where T : INamedObject
    {
        var namedObjects = _namedObjects.ToArray();
        switch (namedObjects.Length)
        {
            case 0:
                {
                    return Result.Failure<T>((LocalizableString)"no longer exists.");
                }
            case 1:
                return Result.Success(namedObjects[0]);
            default:
                {
                    var typeName = Description.Type(typeof(TIdentifiable));
                    return Result.Failure<T>((LocalizableString)"is ambiguous. It is not allowed to have more than one {0} '{1}'.",
                        typeName, this.Name);
                }
        }
    }

    /// <summary>
    /// Returns the declared type parameter; subclasses such as GenericDocumentIdentifier override
    /// this with a type chosen at runtime.
    /// </summary>
    public override Type ResolvedType => typeof(TIdentifiable);
}

/// <summary>
/// Represents a rename to use in batch rename actions.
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

    public Identifier OldIdentifier
    {
        get { return this.oldIdentifier; }
    }

    public Identifier NewIdentifier
    {
        get { return this.newIdentifier; }
    }

    public override string ToString()
    {
        return string.Format("Rename {0} '{1}' to '{2}'.", Description.Type(this.oldIdentifier), this.oldIdentifier, this.newIdentifier);
    }

    private bool Equals(IdentifierRename other)
    {
        // Two renames match only when both their old and their new identifiers are equal, using
        // the identifiers' own Equals.
        return this.oldIdentifier.Equals(other.oldIdentifier) && this.newIdentifier.Equals(other.newIdentifier);
    }

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <returns>
    /// true if the current object is equal to the <paramref name="other" /> parameter; otherwise, false.
    /// </returns>
    /// <param name="obj">An object to compare with this object.</param>
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        return obj is IdentifierRename && Equals((IdentifierRename)obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // Combines both hashes so that swapping old and new gives a different value; unchecked
            // lets the multiplication wrap on overflow.
            return (this.oldIdentifier.GetHashCode() * 397) ^ this.newIdentifier.GetHashCode();
        }
    }
}
