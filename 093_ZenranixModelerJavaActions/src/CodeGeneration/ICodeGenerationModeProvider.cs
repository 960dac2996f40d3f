/*
 * Exposes one read-only flag telling whether legacy code generation applies.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using mf = Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.JavaActions.CodeGeneration
{
	public interface	ICodeGenerationModeProvider
	{
		bool UseLegacyCodeGeneration { get; }
	}

}
