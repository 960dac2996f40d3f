/*
 * Type of a named document. The default name prefix is the type's name, cleaned using its
 * NameConfig.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
	[RegisterAll]
	public interface INamedDocumentType : IDocumentType
	{
		string Namespace { get; }
		NameConfig NameConfig { get; }
		Identifier CreateIdentifier(Core.IModule module, string name);
		string DefaultNamePrefix => NameUtil.ReplaceInvalidChars(Name.OriginalValue, NameConfig);
	}
}
