/*
 * Gives the current DateTime as Now behind an interface.
 */
using System;

namespace Zenranix.Modeler.Integration
{
	public interface ITimeProvider
	{
		DateTime Now { get; }
	}
}
