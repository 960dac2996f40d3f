/*
 * Asks every IHasInvariants object in a project to check itself. Each message it reports becomes
 * an InvariantViolation, which can render itself as a readable sentence.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
	[Service]
	public class InvariantChecker : IInvariantChecker
	{
		public IEnumerable<InvariantViolation> CheckInvariants(IProject project)
		{
			var result = new List<InvariantViolation>();
			foreach (var invariantObj in project.GetAllStorageObjects<IHasInvariants>())
			{
				var messages = new List<string>();
				// Each object writes zero or more messages into a fresh list, and each message
				// becomes one violation.
				invariantObj.CollectInvariantViolations(messages);
				foreach (var message in messages)
				{
					result.Add(new InvariantViolation(invariantObj, message));
				}
			}
			return result;
		}
	}

	public class InvariantViolation
	{
		public IHasInvariants Object { get; private set; }
		public string Message { get; private set; }

		public InvariantViolation(IHasInvariants obj, string message)
		{
			Object = obj;
			Message = message;
		}

		public override string ToString()
		{
			var doc = (Object as IDocumentObject).Apply(o => o.GetDocument());
			// The containing document is named only when the object is a document object other
			// than that document itself.
			var where = $"{Object.TypeAndName()}{(doc != null && doc != Object ? $" in {doc.TypeAndName(true)}": "")}";
			return $"{where} is invalid, because {Message}.";
		}
	}
}
