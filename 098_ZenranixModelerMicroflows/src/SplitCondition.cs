/*
 * Abstract base for the condition owned by an ExclusiveSplit; subclasses report the condition's
 * data type, expose its variable names as pointers, and add their own problems in Check.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
	[ModelClass("Microflows", "SplitCondition", SdkName = "Microflows$SplitCondition")]
	public abstract class SplitCondition : DocumentObject<ExclusiveSplit>
	{
		public abstract DataType Type { get; }

		public abstract IEnumerable<Pointer<string>> Variables { get; }

		public abstract void Check(IProblems problems);

		protected SplitCondition(ExclusiveSplit container)
			: base(container)
		{
		}

		public override string GetHelpPageName()
		{
			return
				"decisions";
		}
	}
}
