/*
 * Builds an MSD domain model from the msd's WSDL description. A scratch module is created, and for
 * each operation of the first described service, entities are generated into that module's domain
 * model for the object-typed request children and the object-typed return body. That domain model
 * is then read by a WsdlDomainModelProvider and turned into the result by an MsdBuilder. Each
 * generation step runs a new WsdlToMsdDomainModelGenerator with the msd's guid base, calling
 * Generate before SetPositions.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Collections;
namespace Zenranix.Modeler.Integration
{
	public static class WsdlToMsdDomainModelConverter
	{
		public static MsdDomainModel Convert(Msd msd)
		{
			var tempModule = new Zenranix.Modeler.Projects.Module(msd.GetProject(), "TempModule");
			// Only the first service of the description is converted; any further services are
			// ignored.
			var serviceInfo = msd.WsdlDescription.Services[0];
			foreach (IOperationInfo operationInfo in serviceInfo.Operations)
			{
				CreateParameterDomainModel(tempModule, msd, operationInfo);
				CreateReturnDomainModel(tempModule, msd, operationInfo);
			}
			var wsdlDomainInfoProvider = new WsdlDomainModelProvider(tempModule.DomainModel);
			var msdBuilder = new MsdBuilder(null);
			var domainModel = msdBuilder.BuildDomainModel(wsdlDomainInfoProvider);
			return domainModel;
		}

		private static void CreateParameterDomainModel(IModule tempModule, Msd msd, IOperationInfo operationInfo)
		{
			var requestBodyElement = operationInfo.RequestBodyElement;
			if (requestBodyElement == null)
				return;
			// Each object-typed child of the request body gets its own mapping tree and generator;
			// value-typed children are skipped here.
			foreach (IElement rootElement in requestBodyElement.Children)
			{
				if (!rootElement.IsObjectType)
					continue;
				var node = new ElementNode(rootElement);
				node.CheckAll();

				var objectMappingElement = new ExportObjectMappingElement(null, rootElement);
				var generator = new MappingElementGenerator();
				generator.CreateMappingElements(node, objectMappingElement);
				// The system entity type is looked up per parameter by operation name and the
				// child's local name, while the return path below passes an empty name.
				var systemEntityType = msd.GetSystemEntityType(operationInfo.Name, rootElement.LocalName);
				var domainModelGenerator = new WsdlToMsdDomainModelGenerator(rootElement, tempModule.DomainModel, msd.GuidBase);
				domainModelGenerator.Generate(objectMappingElement, systemEntityType);
				domainModelGenerator.SetPositions();
			}
		}

		private static void CreateReturnDomainModel(IModule tempModule, Msd msd, IOperationInfo operationInfo)
		{
			var responseBodyElement = operationInfo.ResponseBodyElement;
			if (responseBodyElement == null)
				return;
			if (!responseBodyElement.IsObjectType)
				return;
			// Return bodies classified as void produce no entities.
			if (GetResultKind(operationInfo) == ResultKindEnum.Void)
				return;

			var objectMappingElement = new ExportObjectMappingElement(null, responseBodyElement);
			var generator = new ConnectorReturnMappingElementGenerator(msd);
			var mappingElement = generator.CreateMappingElement(operationInfo, objectMappingElement, responseBodyElement);
			var objectElement = mappingElement as ObjectMappingElement;
			// If the return mapping element is not an ObjectMappingElement, no entities are
			// generated.
			if (objectElement == null)
				return;
			var systemEntityType = msd.GetSystemEntityType(operationInfo.Name, "");
			var domainModelGenerator = new WsdlToMsdDomainModelGenerator(responseBodyElement, tempModule.DomainModel, msd.GuidBase);
			domainModelGenerator.Generate(objectElement, systemEntityType);
			domainModelGenerator.SetPositions();
		}

		/// <summary>
		/// Classifies the result of an operation. A missing body, or an object-typed body with no
		/// children, is Void. A primitive return whose XML type maps to a void data type is Void,
		/// any other primitive return is Primitive, and everything else is Complex.
		/// </summary>
		private static ResultKindEnum GetResultKind(IOperationInfo operationInfo)
		{
			var responseBodyElement = operationInfo.ResponseBodyElement;
			if (responseBodyElement == null)
				return ResultKindEnum.Void;
			if (responseBodyElement.IsObjectType && !responseBodyElement.Children.Any())
				return ResultKindEnum.Void;
			if (operationInfo.HasPrimitiveReturnType)
			{
				if (XmlSchemaUtil.ToDataType(responseBodyElement.XmlPrimitiveType).IsVoid)
					return ResultKindEnum.Void;
				return ResultKindEnum.Primitive;
			}
			return ResultKindEnum.Complex;
		}
	}
}
