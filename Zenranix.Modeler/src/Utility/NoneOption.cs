namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// The type of Option.None: converts to the empty Option of any T.
    /// </summary>
    public readonly struct NoneOption
    {
    }
}
