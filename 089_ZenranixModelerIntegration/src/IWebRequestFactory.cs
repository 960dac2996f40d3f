/*
 * Puts WebRequest creation for a given Uri behind an interface.
 */
using System;
using System.Net;

namespace Zenranix.Modeler.Integration
{
	public interface IWebRequestFactory
	{
		WebRequest Create(Uri uri);
	}
}
