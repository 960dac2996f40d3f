/*
 * Gives every microflow-based named document type the fixed namespace "Action".
 */
using System;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows {
	public abstract class MicroflowBaseDocumentType<T> : NamedDocumentType<T> where T : MicroflowBase {
		public override string Namespace => "Action";
	}
}
