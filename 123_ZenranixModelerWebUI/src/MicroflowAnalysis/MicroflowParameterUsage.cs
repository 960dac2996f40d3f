using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.WebUI.MicroflowAnalysis
{
	/// <summary>
	/// The associations a microflow follows from its parameters, as found by IMicroflowAnalyzer.
	/// A microflow that could not be analyzed has no followed associations.
	/// </summary>
	public class MicroflowParameterUsage
	{
		public MicroflowParameterUsage(IMicroflow microflow)
			: this(microflow, Enumerable.Empty<DirectedAssociation>())
		{
		}

		public MicroflowParameterUsage(IMicroflow microflow, IEnumerable<DirectedAssociation> followedAssociations)
		{
			Microflow = microflow;
			FollowedAssociations = (followedAssociations ?? Enumerable.Empty<DirectedAssociation>()).ToList();
		}

		public IMicroflow Microflow { get; }

		public IReadOnlyList<DirectedAssociation> FollowedAssociations { get; }
	}
}
