/*
 * Names the kinds of value a parameter can hold.
 */
using System;

namespace Zenranix.Modeler.Utility.Database
{
	public enum ParameterType
	{
		Boolean,
		Int32,
		String,
		Enum
	}
}
