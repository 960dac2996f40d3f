/*
 * A named parameter owned by a RetrievalQuery, holding a name and a type string. Both values live
 * in UndoAware wrappers that the constructor creates with empty defaults, and the properties read
 * and write through those wrappers.
 */
#nullable enable
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.RetrievalSchemas
{
	[ModelClass("Forms", "RetrievalQueryParameter", SdkName = "Pages$RetrievalQueryParameter")]
    public sealed class RetrievalQueryParameter : DocumentObject<RetrievalQuery>, INamedDocumentObject
    {
	    public RetrievalQueryParameter(RetrievalQuery container) : base(container)
	    {
		    _name = new UndoAware<string?>(this, DEFAULT_NAME, false);
		    _type = new UndoAware<string?>(this, DEFAULT_TYPE, false);
	    }

	    /// <summary>
	    /// DEFAULT_NAME and DEFAULT_TYPE are the starting values handed to the wrappers in the
	    /// constructor.
	    /// </summary>
	    public const string DEFAULT_NAME = "";
	    private readonly UndoAware<string?> _name;
	    public const string DEFAULT_TYPE = "";
	    private readonly UndoAware<string?> _type;

	    [ModelProperty("Name", RetentionType.Structure, SdkName = "name")]
	    public string? Name
	    {
		    get { return _name.Value; }
		    set { _name.Value = value; }
	    }

	    [ModelProperty("Type", RetentionType.Structure, SdkName = "type")]
	    public string? Type
	    {
		    get { return _type.Value; }
		    set { _type.Value = value; }
	    }
    }
}
