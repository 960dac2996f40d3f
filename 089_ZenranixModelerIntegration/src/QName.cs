/*
 * An XML qualified name taking the namespace first in its constructor. It is read from and written
 * to text as namespace, ':' and name, and each part is path-encoded for storage.
 */
using System.Linq;
using System.Xml;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
	public class QName : XmlQualifiedName
	{
		private const char NS_SEPARATOR = ':';

		public QName(string ns, string name) : base(name, ns)
		{
			// The name must not be null; the namespace is not checked.
			Validate.ArgumentNotNull(name, "name");
		}

		public QName(QName other) : base(other.Name, other.Namespace)
		{
		}

		public static QName From(string nameWithNamespace)
		{
			// Two tokens give namespace and name; any other result makes the whole text the name
			// with an empty namespace.
			var tokens = StringUtil.SplitLast(nameWithNamespace, NS_SEPARATOR);
			if (tokens.Count == 2)
			{
				return new QName(tokens.First(), tokens.Last());
			}

			return new QName("", nameWithNamespace);
		}
		
		[ToStorage] 
		public string ToStorage()
		{
			// An empty namespace stores only the encoded name, which FromStorage reads back with
			// an empty namespace.
			if (!string.IsNullOrEmpty(Namespace))
			{
				return $"{Namespace.PathEncode()}{NS_SEPARATOR}{Name.PathEncode()}";
			}

			return Name.PathEncode();
		}

		[FromStorage]
		public static QName FromStorage(string content)
		{
			var tokens = StringUtil.SplitLast(content, NS_SEPARATOR);
			if (tokens.Count == 2)
			{
				return new QName(tokens.First().PathDecode(), tokens.Last().PathDecode());
			}

			return new QName("", content.PathDecode());
		}
	}
}
