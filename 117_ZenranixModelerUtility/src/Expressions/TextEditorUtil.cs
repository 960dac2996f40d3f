/*
 * Replaces every LExcusedNewLine character in text with a line feed.
 */
namespace Zenranix.Modeler.Utility.Expressions
{
    public static class TextEditorUtil
    {
        private const int LExcusedNewLine = 0x0b;

        public static string ReplaceErroneousInput(string text)
        {
            return text.Replace(((char) LExcusedNewLine).ToString(), "\n");
        }
    }
}
