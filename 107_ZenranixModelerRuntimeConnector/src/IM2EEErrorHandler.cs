/*
 * Contract for a component that takes an Exception and handles it.
 */
using System;

namespace Zenranix.Modeler.RuntimeConnector;

public interface IM2EEErrorHandler
{
	void Handle(Exception exception);
}
