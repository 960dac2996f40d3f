/*
 * Picks the input or output entity mappings of a document's model mappings by direction; any other
 * direction value throws.
 */
namespace Zenranix.Modeler.ObleVio.MLKit.Mappings.ONNXMapper;

internal static class ONNXMLMapperHelper
{
	public static MLModelEntityMappings GetModelEntityMappings(
		MLMappingDocument mlMappingDocument,
		ModelDirection direction
	)
	{
		return direction switch
		{
			ModelDirection.Input => mlMappingDocument.MlModelMappings.Input,
			ModelDirection.Output => mlMappingDocument.MlModelMappings.Output
		};
	}
}
