/*
 * One-time conversion that stores data types on every operation of every published service. The
 * return type comes from the operation's microflow, and each parameter's type comes from the
 * microflow parameter it refers to.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
	public class ConvertOperationDataTypes : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertOperationDataTypes"; }
		}

		public override void Convert(IProject project)
		{
			foreach (PublishedServiceBase publishedServiceBase in project.GetAllStorageObjects<PublishedServiceBase>().ToList())
			{
				foreach (VersionedService versionedService in publishedServiceBase.VersionedServices)
				{
					SetDataTypes(versionedService);
				}
			}
		}

		private static void SetDataTypes(VersionedService versionedService)
		{
			foreach (PublishedOperation operation in versionedService.Operations)
			{
				// An operation without a microflow gets DataType.Unknown.
				operation.ReturnType = operation.Microflow != null ? operation.Microflow.ReturnType : DataType.Unknown;
				foreach (PublishedParameter param in operation.Parameters)
				{
					if (param.ParameterId != null)
					{
						MicroflowParameter parameter = param.ParameterId.Resolve(versionedService);
						if (parameter != null)
						{
							param.DataType = parameter.Type;
							// The continue skips the fallback; a parameter with no reference, or
							// one that does not resolve, ends up Unknown.
							continue;
						}
					}
					param.DataType = DataType.Unknown;
				}
			}
		}
	}
}
