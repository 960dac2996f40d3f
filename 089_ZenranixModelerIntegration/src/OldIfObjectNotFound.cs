/*
 * Lists the values stored for the IfObjectNotFound setting of export mappings: raise an error or
 * ignore the missing object.
 */
using System.ComponentModel;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
	[ModelEnum("ExportMappings", "IfObjectNotFound")]
	public enum OldIfObjectNotFound {
		Error = 0,
		[Description("Ignore (only if minimum occurrence is 0)")] 
		Ignore
	}
}
