namespace Zenranix.DatabaseConnector.Library.Enums
{
    /// <summary>
    /// Says whether an additional property holds a literal string or refers to a shared or a
    /// private constant.
    /// </summary>
    public enum AdditionalConnectionPropertyValueTypes
    {
        ValueAsString,
        ValueAsSharedConstant,
        ValueAsPrivateConstant,
        None,

        // Names the save and update code uses.
        Literal = ValueAsString,
        Secret = ValueAsPrivateConstant
    }
}
