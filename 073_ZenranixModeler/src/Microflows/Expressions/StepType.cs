/*
 * Enumerates two step kinds: Attribute and Association.
 */
using System;
using Antlr.Runtime;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Microflows.Expressions
{
	enum StepType {
		Attribute, Association
	}
}
