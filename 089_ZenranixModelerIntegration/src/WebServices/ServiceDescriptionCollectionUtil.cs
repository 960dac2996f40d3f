/*
 * Lookups on a ServiceDescriptionCollection that return null instead of throwing when a binding,
 * message or port type cannot be read, by wrapping GetBinding, GetMessage and GetPortType in
 * ExceptionToNull.
 */
using System;
using System.Web.Services.Description;
using System.Xml;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration.WebServices
{
	internal static class ServiceDescriptionCollectionUtil
	{
		/// <summary>
		/// Any exception becomes null, so a missing name and any other failure look the same to
		/// callers.
		/// </summary>
		public static T ExceptionToNull<T>(Func<T> func) where T : class
		{
			try
			{
				return func();
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static Binding FindBinding(this ServiceDescriptionCollection collection, XmlQualifiedName name)
		{
			return ExceptionToNull(() => collection.GetBinding(name));
		}

		public static Message FindMessage(this ServiceDescriptionCollection collection, XmlQualifiedName name)
		{
			return ExceptionToNull(() => collection.GetMessage(name));
		}

		public static PortType FindPortType(this ServiceDescriptionCollection collection, XmlQualifiedName name)
		{
			return ExceptionToNull(() => collection.GetPortType(name));
		}
	}
}
