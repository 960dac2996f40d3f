namespace Zenranix.Modeler.DocumentTemplates.Documents
{
    using System.ComponentModel;

    /// <summary>
    /// Contains format type of document.
    /// </summary>
    [TypeConverter(typeof(MxEnumConverter))]
    public enum DocumentTemplateFormat
    {
        /// <summary>
        /// A3 (portrait).
        /// </summary>
        [Description("A3 (portrait)")]
        A3Portrait,

        /// <summary>
        /// A3 (landscape).
        /// </summary>
        [Description("A3 (landscape)")]
        A3Landscape,

        /// <summary>
        /// A4 (portrait).
        /// </summary>
        [Description("A4 (portrait)")]
        A4Portrait,

        /// <summary>
        /// A4 (landscape).
        /// </summary>
        [Description("A4 (landscape)")]
        A4Landscape,

        /// <summary>
        /// A5 (portrait).
        /// </summary>
        [Description("A5 (portrait)")]
        A5Portrait,

        /// <summary>
        /// A5 (landscape).
        /// </summary>
        [Description("A5 (landscape)")]
        A5Landscape,

        /// <summary>
        /// Custom.
        /// </summary>
        Custom
    }
}
