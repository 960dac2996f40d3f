namespace Zenranix.DataImporter.Implementations.Constants
{
    /// <summary>
    /// Fixed values shared by the web views and the entity helpers.
    /// </summary>
    public static class MxConstants
    {
        /// <summary>
        /// Path segments, under the extension folder, of the bundled web app's entry page.
        /// </summary>
        public static readonly string[] WEB_PATH = { "web", "index.html" };

        /// <summary>
        /// Lower-case words that may not be used as entity or attribute names as they are.
        /// </summary>
        public static readonly string[] RESERVED_KEYWORDS =
        {
            "abstract", "and", "as", "asc", "boolean", "break", "by", "case", "catch", "changedby", "changeddate",
            "class", "continue", "createddate", "currentuser", "default", "desc", "do", "else", "empty", "enum",
            "extends", "false", "final", "finally", "for", "from", "guid", "id", "if", "implements", "import", "in",
            "instanceof", "int", "interface", "long", "native", "new", "not", "null", "object", "or", "owner",
            "package", "private", "protected", "public", "return", "select", "short", "static", "submetaobjectname",
            "super", "switch", "synchronized", "this", "throw", "throws", "transient", "true", "try", "type", "void",
            "volatile", "where", "while"
        };
    }
}
