// A translatable text exported where the client reads an expression, written from its caller (the grid control
// bar buttons' caption): the text of one language as a string literal, written with its parameters.
using Newtonsoft.Json;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.WebUI.Forms.Exporter;

namespace Zenranix.Modeler.WebUI.Forms.Common.Expressions
{
    public static class TextExpressionExtensions
    {
        public static MicroflowExpression ConvertToExpression(this Text text, string languageCode)
        {
            return MicroflowExpression.FromLiteralString(text.Get(languageCode));
        }

        public static void Write(this MicroflowExpression expression, JsonWriter writer, IExportContext context)
        {
            ParameterisedExpressionWriter.Write(expression, writer, context);
        }
    }
}
