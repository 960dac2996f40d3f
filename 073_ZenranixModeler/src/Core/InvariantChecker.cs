using System.Collections.Generic;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core
{
	[Service]
	public class InvariantChecker : IInvariantChecker
	{
		/// <summary>
		/// Asks every storage object that has invariants to add its messages, and wraps each
		/// message with its object; an empty result means no violations.
		/// </summary>
		public IEnumerable<InvariantViolation> CheckInvariants(IProject project)
		{
			var result = new List<InvariantViolation>();
			foreach (IHasInvariants hasInvariants in project.GetAllStorageObjects<IHasInvariants>())
			{
				var messages = new List<string>();
				hasInvariants.CollectInvariantViolations(messages);

				foreach (string message in messages)
				{
					result.Add(new InvariantViolation(hasInvariants, message));
				}
			}
			return result;
		}
	}
}
