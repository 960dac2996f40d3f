/*
 * Copies each value held in an Old* property into its current counterpart. This covers every app
 * service action and its parameters, every value mapping element, every result handling, and every
 * published operation and its parameters found in the project storage. The four passes are
 * independent of each other. FixIDs runs on each top-level object right after its values are
 * copied.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using System;
using Zenranix.Modeler.Integration.MicroflowActions;

namespace Zenranix.Modeler.Integration
{
	class ConvertDataTypesToNewStorageFormat : OneTimeConversionBase
	{
		public override string Name => nameof(ConvertDataTypesToNewStorageFormat);

		public override void Convert(IProject project)
		{
			foreach (var appServiceAction in project.GetAllStorageObjects<AppServiceAction>())
			{
				appServiceAction.ReturnType = appServiceAction.OldReturnType;
				foreach (var appServiceActionParameter in appServiceAction.Parameters)
				{
					appServiceActionParameter.Type = appServiceActionParameter.OldType;
				}

				FixIDs(appServiceAction);
			}

			foreach (var valueMappingElement in project.GetAllStorageObjects<ValueMappingElement>())
			{
				valueMappingElement.DataType = valueMappingElement.OldDataType;
				FixIDs(valueMappingElement);
			}

			foreach (var resultHandling in project.GetAllStorageObjects<ResultHandling>())
			{
				resultHandling.VariableDataType = resultHandling.OldVariableDataType;
				FixIDs(resultHandling);
			}

			foreach (var publishedOperation in project.GetAllStorageObjects<PublishedOperation>())
			{
				publishedOperation.ReturnType = publishedOperation.OldReturnType;
				foreach (var publishedParameter in publishedOperation.Parameters)
				{
					// Parameters are read through the collection's element type, so each is cast
					// to PublishedParameter to reach OldType.
					publishedParameter.Type = ((PublishedParameter)publishedParameter).OldType;
				}
				FixIDs(publishedOperation);
			}
		}
	}
}
