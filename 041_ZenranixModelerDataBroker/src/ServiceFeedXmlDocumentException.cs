/*
 * Exception for a malformed service feed: Parse wraps XML errors in it, and the missing-part
 * exceptions derive from it.
 */
using System;

namespace Zenranix.Modeler.DataBroker
{
	public class ServiceFeedXmlDocumentException : Exception
	{
		public ServiceFeedXmlDocumentException(string message, Exception innerException) : base(message, innerException)
		{
		}

		public ServiceFeedXmlDocumentException(string message) : base(message)
		{	
		}
	}
}
