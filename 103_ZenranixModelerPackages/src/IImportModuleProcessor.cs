/*
 * Processing step that receives an ImportModuleState during a module import.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Packages;

[RegisterAll]
public interface IImportModuleProcessor
{
	void Process(ImportModuleState state);
}
