namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Json Element
    /// </summary>
    public interface IJsonElement: IElement
    {
        /// <summary>
        /// Trimmed string without the quote symbols
        /// </summary>
        string OriginalValue { get; }
        /// <summary>
        /// Is array or not
        /// </summary>
        bool IsArray { get; }
            
        // indented/formatted string 
        string FormattedPrint { get; }
    }
}
