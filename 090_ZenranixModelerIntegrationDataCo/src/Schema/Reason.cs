/*
 * Catalogue of reasons why an element is unsupported, each one a code plus a description. Every
 * static property or method builds a fresh instance on each call. Equality and hashing look only
 * at the code, so two NullableKey results for different attributes compare equal. Display joins
 * code and description, as in "R008: ...".
 */
using System;

namespace Zenranix.Modeler.Integration.DataContract.Schema;

public class Reason
{
    private Reason(string code, string description)
    {
        Code = code;
        Description = description;
    }

    public string Code { get; }
    public string Description { get; }
    public string Display => Code + ": " + Description;

    public static Reason NoNavigationPropertyOnOtherSide =>
        new("R003", "There is no navigation property on the other side of this association");

    public static Reason AttributeTypeNotSupported =>
        new("R006", "The type of this attribute is not supported");

    public static Reason AttributeNotInContent =>
        new("R007", "This attribute is not in the content, which is not supported");

    /// <summary>
    /// The attribute name appears only in the description, so the code stays R008 for any name.
    /// </summary>
    public static Reason NullableKey(string attributeName)
        => new("R008", "'" + attributeName + "' can be null and is part of the key. That is not supported");

    public static Reason UnsupportedKeyType(string attributeName, string typeName)
        => new("R009", $"'{attributeName}' of type '{typeName}' is part of the key. That is not supported");

    public static Reason ZenranixUnsupportedKeyType(string attributeName)
        => new("R010", "'" + attributeName + "' is not supported by the platform and it is part of the key");

    public static Reason NoKey =>
        new("R011", "This entity does not have a key");

    public static Reason InvalidAssociationNavigability =>
        new("R013", "The association navigability is not supported");

    public static Reason InvalidAssociationOwner =>
        new("R021", "This type of association between a persistable and a non-persistable entity is not supported.");

    public static Reason ParameterTypeNotSupported =>
        new("R016", "The type of this parameter is not supported");
        
    public static Reason ActionNotSupportedBecauseOfParameter =>
        new("R017", "One of the parameters is not supported");
        
    public static Reason ActionNotSupportedBecauseOfReturnType =>
        new("R018", "This action's return type is not supported");
        
    public static Reason ReturnTypeNotSupported =>
        new("R019", "This return type is not supported");

    /// <summary>
    /// The description is ignored here, so Contains or Distinct over reasons treats every R008 as
    /// the same reason.
    /// </summary>
    public override bool Equals(object obj)
    {
        return obj is Reason r && r.Code.Equals(Code);
    }

    public override int GetHashCode()
    {
        return Code.GetHashCode();
    }

    /// <summary>
    /// Lets code in this assembly build reasons whose codes are not in the list above.
    /// </summary>
    internal static Reason Create(string code, string description)
        => new(code, description);
}
