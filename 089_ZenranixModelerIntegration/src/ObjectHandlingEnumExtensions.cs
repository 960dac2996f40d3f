/*
 * Gives the caption an export mapping shows for each object-handling choice; every value other
 * than Parameter and Find reads "By microflow".
 */
namespace Zenranix.Modeler.Integration
{
    public static class ObjectHandlingEnumExtensions
    {
        public static string ExportMappingCaption(this ObjectHandlingEnum objectHandlingEnum) 
	       => objectHandlingEnum switch
	       {
		       ObjectHandlingEnum.Parameter => Zenranix.Modeler.Utility.EnumUtil.GetCaption(objectHandlingEnum),
		       ObjectHandlingEnum.Find => "By association",
		       _ => "By microflow"
	       };
	}
}
