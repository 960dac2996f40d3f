/*
 * Extension methods that look up bindings, messages and port types in a
 * ServiceDescriptionCollection and return null instead of throwing when the lookup fails.
 */
using System;
using System.Web.Services.Description;

namespace Zenranix.Modeler.Integration.WebServices.Call
{
	static class ServiceDescriptionCollectionUtil
	{
        /// <summary>
        /// Catches every exception from func, so a missing item and any other failure inside the
        /// lookup both end as null.
        /// </summary>
        public static T ExceptionToNull<T>(Func<T> func) where T:class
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

        public static Binding FindBinding(this ServiceDescriptionCollection collection, System.Xml.XmlQualifiedName name)
        {
            return ExceptionToNull(() => collection.GetBinding(name));
        }

        public static Message FindMessage(this ServiceDescriptionCollection collection, System.Xml.XmlQualifiedName name)
        {
            return ExceptionToNull(() => collection.GetMessage(name));
        }

        public static PortType FindPortType(this ServiceDescriptionCollection collection, System.Xml.XmlQualifiedName name)
        {
            return ExceptionToNull(() => collection.GetPortType(name));
        }
    }
}
