/*
 * A StringWriter that reports UTF-8 instead of its default UTF-16.
 */
using System.Text;
using System.IO;

namespace Zenranix.Modeler.DataBroker.Services
{
    internal sealed class Utf8StringWriter : StringWriter
    {
        public override Encoding Encoding => Encoding.UTF8;
    }
}
