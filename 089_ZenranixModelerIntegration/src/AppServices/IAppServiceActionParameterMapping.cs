/*
 * Binds one app service action parameter, referred to by identifier rather than by object, to a
 * microflow expression argument; it takes part in postprocessing and can copy itself.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;

namespace Zenranix.Modeler.Integration.AppServices
{
	public interface IAppServiceActionParameterMapping: IPostprocess
	{
		Identifier<IAppServiceActionParameter> ParameterId { get; }
		MicroflowExpression Argument { get; set; }
		string ArgumentAsString { get; }
		IAppServiceActionParameterMapping AsCopy();
	}
}
