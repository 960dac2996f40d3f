/*
 * Abstract base for the range options of a retrieve, owned by an IRangeContainer. Subclasses
 * report whether they yield a list, validate themselves, and expose or rename the variables they
 * use. The localized "Amount" and "Offset" labels are used as property names in error messages.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Microflows.Actions
{
	[ModelClass("Microflows", "Range", SdkName = "Microflows$Range")]
	public abstract class RetrieveRange : DocumentObject<IRangeContainer>
	{
		public abstract bool IsList { get; }

		public static string LimitText => (string)Localizations.I18n("Amount");
		public static string OffsetText => (string)Localizations.I18n("Offset");

		public abstract void Check(IProblems problems);

		public abstract IEnumerable<string> GetUsedVariables();

		public abstract void RenameVariable(string oldName, string newName);

		protected RetrieveRange(IRangeContainer container) : base(container)
		{
		}

        public override string GetHelpPageName()
        {
            return "retrieve";
        }
    }
}
