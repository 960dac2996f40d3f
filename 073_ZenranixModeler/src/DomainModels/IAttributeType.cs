/*
 * Declares an attribute type that gives its data type, a default value and a description. It can
 * validate values and report usages for a value. A separate guesser suggests a type from an
 * attribute name within a project.
 */
#nullable disable
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DomainModels
{ 
	[Zenranix.Modeler.Storage.ModelInterface("DomainModels", "AttributeType")]
	public interface IAttributeType : IDocumentObject<IDocumentObject>, IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, Zenranix.ModelSDK.Structures.IElement, Zenranix.ModelSDK.Structures.IElement<IDocumentObject>
	{
		string GetDefaultDefaultValue();
		Zenranix.Modeler.Common.DataType GetDataType();
		/// <summary>
		/// Values can be checked in two ways, with CheckValue or with CheckValueForValidationRule,
		/// and both return a Result.
		/// </summary>
		Zenranix.Modeler.Utility.Result CheckValue(string value);
		Zenranix.Modeler.Internationalization.LocalizableString Description { get; }
		void CollectUsagesForValue(Zenranix.Modeler.Common.AddUsageCallback addUsage, string value);
		Zenranix.Modeler.Utility.Result CheckValueForValidationRule(string value);
	}

	public interface IAttributeTypeGuesser
	{
		/// <summary>
		/// Takes the project and the attribute name and returns a GuessTypeResult.
		/// </summary>
		GuessTypeResult GuessType(Zenranix.Modeler.Core.IProject project, string attributeName);
	}
}
