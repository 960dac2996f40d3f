/*
 * Writes a service description into a StringBuilder through a StringWriterWithEncoding set to
 * UTF-8 and returns the resulting XML text.
 */
using System.Web.Services.Description;
using System.Text;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.WebServices.Call
{
	public class WsdlUtil
	{
		public static string GetContents(ServiceDescription serviceDescription)
		{
			StringBuilder sb = new StringBuilder();
			using (StringWriterWithEncoding stringWriter = new StringWriterWithEncoding(sb, System.Text.Encoding.UTF8))
			{
				serviceDescription.Write(stringWriter);
			}
			return sb.ToString();
		}
	}
}
