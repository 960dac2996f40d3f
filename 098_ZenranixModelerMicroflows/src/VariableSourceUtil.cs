/*
 * Builds a VariableDefinition for an object. A direct IVariableSource gets a pointer that reads
 * and writes its VariableName, and an IMaybeVariableSource supplies its own. Anything else,
 * including null, yields null.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
	public static class VariableSourceUtil
	{

		[CanBeNull]
		public static VariableDefinition GetVariableDefinition(object obj)
		{

			IVariableSource variableSource = obj as IVariableSource;
			if (variableSource != null) {
				return VariableDefinition.New(
					PointerUtil.New(() => variableSource.VariableName, v => variableSource.VariableName = v),
					variableSource.VariableDataType
				);
			}

			IMaybeVariableSource nobe = obj as IMaybeVariableSource;
			if (nobe != null) {
				return nobe.Variable;
			}

			return null;
		}
	}
}
