/*
 * Extends a document object with documentation text that can be read and replaced.
 */
using Zenranix.ModelSDK.Structures;

#nullable enable
namespace Zenranix.Modeler.Common
{
	public interface IDocumentedObject : IDocumentObject
	{
		string Documentation { get; set; }
	}
}
