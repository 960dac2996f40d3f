/*
 * Serializes a WSDL service description into an in-memory string, the form in which
 * WsdlDescription stores its WSDL contents.
 */
namespace Zenranix.Modeler.Integration.WebServices
{
    using System.Text;
    using System.Web.Services.Description;

    using Zenranix.Modeler.Utility;

    public class WsdlUtil
    {
        public static string GetContents(ServiceDescription serviceDescription)
        {
            var output = new StringBuilder();
            var writer = new StringWriterWithEncoding(output, Encoding.UTF8);
            serviceDescription.Write(writer);
            return output.ToString();
        }
    }
}
