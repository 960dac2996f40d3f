/*
 * Microflow action that reads an XML document variable, with result handling and a validation flag
 * that defaults to false.
 */
using System.ComponentModel;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows
{
	public interface IImportXmlAction : IMicroflowAction
	{
		string XmlDocumentVariableName { get; set; }		
		IResultHandling ResultHandling { get; set; }
		[DefaultValue(false)]
		bool IsValidationRequired { get; set; }
	}
}
