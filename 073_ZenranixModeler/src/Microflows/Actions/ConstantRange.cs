/*
 * Represents a retrieve range with no bound expressions, holding only the SingleObject flag.
 * IsList is the flag's inverse. It names no variables, so renaming does nothing, and it reports no
 * problems.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Microflows.Actions {
	[ModelClass("Microflows", "ConstantRange", SdkName = "Microflows$ConstantRange")]
	public sealed class ConstantRange : Range {
		public override void Check(IProblems problems) {
		}

		public const bool DEFAULT_SINGLE_OBJECT = false;
		private readonly UndoAware<bool> _singleObject;

		public ConstantRange(IRangeContainer container) : base(container) {
			// The default of false means a freshly built range, such as the one
			// DatabaseRetrieveSource creates, describes a list retrieve.
			_singleObject = new UndoAware<bool>(this, DEFAULT_SINGLE_OBJECT, false);
		}

		public override bool IsList {
			get {
				return !SingleObject;
			}
		}

		[ModelProperty("SingleObject", SdkName = "singleObject")]
		public bool SingleObject {
			get {
				return _singleObject.Value;
			}
			set { _singleObject.Value = value; }
		}

		public override IEnumerable<string> GetUsedVariables() {
			return Enumerable.Empty<string>();
		}

		public override void RenameVariable(string oldName, string newName) {
		}

		public override string GetHelpPageName() {
			return "retrieve";
		}
	}
}
