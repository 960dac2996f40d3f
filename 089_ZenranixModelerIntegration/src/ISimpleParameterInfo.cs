namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Simple parameter information.
    /// </summary>
    public interface ISimpleParameterInfo
    {
        /// <summary>
        /// Maps to an element or an attribute of an element depending on the type of the parameter.
        /// </summary>
        IElementPath Path { get; }

        /// <summary>
        /// Type of the xml element selected by the Path.
        /// </summary>
        XmlPrimitiveType Type { get; }

        /// <summary>
        /// Indicates whether the parameter is optional in the message (in which case minOccurs is 0).
        /// </summary>
        bool IsOptional { get; }

        /// <summary>
        /// Indicates whether the parameter is nillable in the message (in which case nilable is true).
        /// </summary>
        bool Nillable { get; }
        
        /// <summary>
        /// Indicates whether the param is part of the soap header.
        /// </summary>
        bool IsHeaderParameter { get; }

        /// <summary>
        /// Text shown by the debugger for this parameter.
        /// </summary>
        string DebuggerDisplay { get; }
    }
}
