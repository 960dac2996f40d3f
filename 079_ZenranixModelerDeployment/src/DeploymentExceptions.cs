/*
 * Defines the exceptions that deployment code throws, all built on DeploymentException, which
 * carries a Details string beside the message. The compile and phase exceptions build their
 * message from a language or phase name; for example, a phase of "building" gives "An error
 * occurred while building."
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Deployment
{
	public class CodeCompileException : DeploymentException
	{
		public CodeCompileException(string language, string details) : base("An error occurred while compiling " + language, details) {}
	}
	
	public class DeploymentCheckException : DeploymentException
	{
		public IEnumerable<IProblemInfo> Problems { get; }
		
		public DeploymentCheckException(string message, IEnumerable<IProblemInfo> problems) : base(message, "")
		{
			Problems = problems;
		}

		public string GetErrorsText()
		{
			// Only problems with Error severity are listed, one per line, each tied to its first
			// location.
			var errors = Problems.Where(p => p.Severity == ProblemSeverity.Error).Select(p => $"ERROR at {GetLocationText(p.Locations.FirstOrDefault())}: {p.Message}");
			return string.Join(Environment.NewLine, errors);
		}

		private static string GetLocationText(ILocation location)
		{
			// FirstOrDefault yields null when a problem has no locations, and that case prints the
			// unknown-location text.
			if(location == null)
			{
				return "(unknown location)";
			}
			return $"{location.GetModuleText()}, {location.GetDocumentText()}, {location.GetElementText()}";
		}
	}
	
	public class DeploymentException : Exception 
	{
		public string Details { get; }

		public DeploymentException(string message, string details = "") : base(message)
		{
			Details = details;
		}
	}

	public class DeploymentPhaseException : DeploymentException
	{
		public DeploymentPhaseException(string phase, string details) : base($"An error occurred while {phase}.", details) {}
	}
}
