/*
 * Normalizes line endings: it reads a stream as text and returns a new UTF-8 memory stream in
 * which each CR LF pair and each lone CR becomes LF.
 */
using System.IO;
using System.Text;

namespace Zenranix.Modeler.Packages
{
    public static class StreamUtil
    {
        public static Stream FilterNewLines(Stream stream)
        {
            var modifiedStream = new StringBuilder();
            var reader = new StreamReader(stream);

            int ch;
            while ((ch = reader.Read()) != -1)
            {
                var c = (char) ch;

                switch (c)
                {
                    case '\r':
                    {
                        var next = reader.Peek();
                        // For CR LF, the CR is dropped and the LF is copied on the next read. A
                        // lone CR, including one at the very end, becomes LF.
                        var windowsNewLine = next != -1 && (char)next == '\n';

                        if (windowsNewLine == false)
                        {
                            modifiedStream.Append('\n');
                        }
                        break;
                    }
                    default:
                    {
                        modifiedStream.Append(c);
                        break;
                    }
                }
            }

            // The output is UTF-8 whatever the input's encoding was, and it starts at position 0.
            return new MemoryStream(Encoding.UTF8.GetBytes(modifiedStream.ToString()));
        }
    }
}
