/*
 * Defines the abstract base for validation rule kinds, each owned by a ValidationRule container
 * and required to supply a name, a display string and a Check that reports problems.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DomainModels
{
	[ModelClass("DomainModels", "RuleInfo", SdkName = "DomainModels$RuleInfo")]
	public abstract class RuleInfo : DocumentObject<ValidationRule>
	{
		public abstract string Name { get; }

		public abstract string RuleAsString { get; }

		public abstract void Check(IProblems problems);

		protected RuleInfo(ValidationRule container)
			: base(container)
		{
		}

		public override string GetHelpPageName()
		{
			return "validation-rules";
		}
	}
}
