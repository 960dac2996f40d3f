/*
 * Values a step's state can take: Pending, Running and Finished.
 */
using System;

namespace Zenranix.Modeler.Utility.Progress
{
	public enum StepState
	{
		Pending,
		Running,
		Finished
	}
}
