/*
 * Exposes icon images as static Image properties on the partial Icons class, most icons here in
 * six variants (_Raw, unsuffixed, _Unscaled, _Half, _OneAndAHalf, _Double) whose getters just read
 * the Value of the matching lazy_ field. For each icon a WithSize method maps an IconSize value
 * onto one of five of those variants, so callers can choose an image from a size setting instead
 * of naming a property. The WithSize methods go through the public properties rather than the
 * lazy_ fields, so property and method agree on the image returned. The properties hold no state
 * of their own; any loading or caching lives behind the lazy_ fields. An IconSize value outside
 * the five handled names raises NotSupportedException rather than falling back to some default
 * image.
 */
using System.Drawing;

namespace Zenranix.Modeler.Theming;

public partial class Icons
{

	/// <summary>
	/// Picks the MessageDefinitionCollection variant for a size: Half, Normal, NormalUnscaled,
	/// OneAndAHalf and Double each go to their own property, with Normal going to the unsuffixed
	/// one; a _Raw image is never returned from here.
	/// </summary>
	public static Image MessageDefinitionCollectionWithSize(IconSize iconSize) 
    {
        // Every handled case returns straight away, so no case falls through to the next; each arm
        // is a single lookup with no computation of its own.
        switch (iconSize)
        {
			case IconSize.Half: return MessageDefinitionCollection_Half;
			case IconSize.Normal: return MessageDefinitionCollection;
			// NormalUnscaled is kept apart from Normal: it goes to the _Unscaled property, not the
			// unsuffixed one, so the two names must not be merged when a case is edited.
			case IconSize.NormalUnscaled: return MessageDefinitionCollection_Unscaled;
			case IconSize.OneAndAHalf: return MessageDefinitionCollection_OneAndAHalf;
			case IconSize.Double: return MessageDefinitionCollection_Double;
        	// Reached for any value outside the five named cases, for example an integer cast to
        	// IconSize; C# prints an undefined enum value as its number, so (IconSize)42 yields a
        	// message ending in "size 42".
        	default: throw new System.NotSupportedException($"MessageDefinitionCollectionWithSize does not support size {iconSize}");
        }
    }		

	/// <summary>
	/// _Raw variant of MFAggregateList; none of the WithSize methods in this file return a _Raw
	/// property, so it is only reachable by name.
	/// </summary>
	public static Image MFAggregateList_Raw { get	{ return lazy_MFAggregateList_Raw.Value; } }
	/// <summary>
	/// Unsuffixed property; this is what the WithSize method hands back for IconSize.Normal, read
	/// from lazy_MFAggregateList.Value.
	/// </summary>
	public static Image MFAggregateList { get { return lazy_MFAggregateList.Value; } }
	/// <summary>
	/// Returned for IconSize.NormalUnscaled; it reads its own lazy_ field, separate from the one
	/// behind the unsuffixed MFAggregateList property.
	/// </summary>
	public static Image MFAggregateList_Unscaled { get	{ return lazy_MFAggregateList_Unscaled.Value; } }
	public static Image MFAggregateList_Half { get	{ return lazy_MFAggregateList_Half.Value; } }
	public static Image MFAggregateList_OneAndAHalf { get	{ return lazy_MFAggregateList_OneAndAHalf.Value; } }
	/// <summary>
	/// Each size variant forwards to a distinct lazy_ field, so the six properties of one icon do
	/// not share a backing value through these getters.
	/// </summary>
	public static Image MFAggregateList_Double { get	{ return lazy_MFAggregateList_Double.Value; } }	

	/// <summary>
	/// Maps IconSize to a MFAggregateList property; e.g. MFAggregateListWithSize(IconSize.Half)
	/// returns MFAggregateList_Half, which in turn returns lazy_MFAggregateList_Half.Value.
	/// </summary>
	public static Image MFAggregateListWithSize(IconSize iconSize) 
    {
        switch (iconSize)
        {
			case IconSize.Half: return MFAggregateList_Half;
			case IconSize.Normal: return MFAggregateList;
			case IconSize.NormalUnscaled: return MFAggregateList_Unscaled;
			case IconSize.OneAndAHalf: return MFAggregateList_OneAndAHalf;
			case IconSize.Double: return MFAggregateList_Double;
        	// The method name is written into the exception text, so a copied block must have its
        	// name updated here as well as in the signature to keep messages accurate.
        	default: throw new System.NotSupportedException($"MFAggregateListWithSize does not support size {iconSize}");
        }
    }		

	/// <summary>
	/// Raw variant for the MFCallRestService icon; left out of the size mapping below like every
	/// other _Raw property.
	/// </summary>
	public static Image MFCallRestService_Raw { get	{ return lazy_MFCallRestService_Raw.Value; } }
	/// <summary>
	/// Read by MFCallRestServiceWithSize for IconSize.Normal; the getter does nothing but return
	/// lazy_MFCallRestService.Value.
	/// </summary>
	public static Image MFCallRestService { get { return lazy_MFCallRestService.Value; } }
	public static Image MFCallRestService_Unscaled { get	{ return lazy_MFCallRestService_Unscaled.Value; } }
	public static Image MFCallRestService_Half { get	{ return lazy_MFCallRestService_Half.Value; } }
	public static Image MFCallRestService_OneAndAHalf { get	{ return lazy_MFCallRestService_OneAndAHalf.Value; } }
	public static Image MFCallRestService_Double { get	{ return lazy_MFCallRestService_Double.Value; } }	

	/// <summary>
	/// Traced example: MFCallRestServiceWithSize(IconSize.OneAndAHalf) takes the OneAndAHalf arm,
	/// returns MFCallRestService_OneAndAHalf, and that getter returns
	/// lazy_MFCallRestService_OneAndAHalf.Value.
	/// </summary>
	public static Image MFCallRestServiceWithSize(IconSize iconSize) 
    {
        switch (iconSize)
        {
			case IconSize.Half: return MFCallRestService_Half;
			case IconSize.Normal: return MFCallRestService;
			case IconSize.NormalUnscaled: return MFCallRestService_Unscaled;
			case IconSize.OneAndAHalf: return MFCallRestService_OneAndAHalf;
			case IconSize.Double: return MFCallRestService_Double;
        	// Any IconSize not listed above ends here with NotSupportedException naming
        	// MFCallRestServiceWithSize and the offending value.
        	default: throw new System.NotSupportedException($"MFCallRestServiceWithSize does not support size {iconSize}");
        }
    }		

	/// <summary>
	/// MFCallWebService variants follow the same six-property pattern; each getter only reads its
	/// own lazy_ field's Value.
	/// </summary>
	public static Image MFCallWebService_Raw { get	{ return lazy_MFCallWebService_Raw.Value; } }
	public static Image MFCallWebService { get { return lazy_MFCallWebService.Value; } }
	public static Image MFCallWebService_Unscaled { get	{ return lazy_MFCallWebService_Unscaled.Value; } }
	public static Image MFCallWebService_Half { get	{ return lazy_MFCallWebService_Half.Value; } }
	public static Image MFCallWebService_OneAndAHalf { get	{ return lazy_MFCallWebService_OneAndAHalf.Value; } }
	public static Image MFCallWebService_Double { get	{ return lazy_MFCallWebService_Double.Value; } }	

	/// <summary>
	/// Same five-way mapping as the other WithSize methods; Normal returns the unsuffixed
	/// MFCallWebService and NormalUnscaled returns MFCallWebService_Unscaled.
	/// </summary>
	public static Image MFCallWebServiceWithSize(IconSize iconSize) 
    {
        switch (iconSize)
        {
			case IconSize.Half: return MFCallWebService_Half;
			case IconSize.Normal: return MFCallWebService;
			case IconSize.NormalUnscaled: return MFCallWebService_Unscaled;
			case IconSize.OneAndAHalf: return MFCallWebService_OneAndAHalf;
			case IconSize.Double: return MFCallWebService_Double;
        	// A new IconSize member added elsewhere would land in this default and throw until a
        	// case for it is added here and in every sibling method.
        	default: throw new System.NotSupportedException($"MFCallWebServiceWithSize does not support size {iconSize}");
        }
    }		

	/// <summary>
	/// MFChangeList properties; the getters carry no logic, so behaviour per size depends entirely
	/// on the lazy_MFChangeList fields.
	/// </summary>
	public static Image MFChangeList_Raw { get	{ return lazy_MFChangeList_Raw.Value; } }
	public static Image MFChangeList { get { return lazy_MFChangeList.Value; } }
	public static Image MFChangeList_Unscaled { get	{ return lazy_MFChangeList_Unscaled.Value; } }
	public static Image MFChangeList_Half { get	{ return lazy_MFChangeList_Half.Value; } }
	public static Image MFChangeList_OneAndAHalf { get	{ return lazy_MFChangeList_OneAndAHalf.Value; } }
	public static Image MFChangeList_Double { get	{ return lazy_MFChangeList_Double.Value; } }	

	/// <summary>
	/// Returns one of five MFChangeList properties by size; e.g. IconSize.Double yields
	/// MFChangeList_Double via lazy_MFChangeList_Double.Value.
	/// </summary>
	public static Image MFChangeListWithSize(IconSize iconSize) 
    {
        switch (iconSize)
        {
			case IconSize.Half: return MFChangeList_Half;
			case IconSize.Normal: return MFChangeList;
			case IconSize.NormalUnscaled: return MFChangeList_Unscaled;
			case IconSize.OneAndAHalf: return MFChangeList_OneAndAHalf;
			case IconSize.Double: return MFChangeList_Double;
        	default: throw new System.NotSupportedException($"MFChangeListWithSize does not support size {iconSize}");
        }
    }		

	/// <summary>
	/// MFChangeVariable set of six properties; only the _Raw one is outside the size mapping.
	/// </summary>
	public static Image MFChangeVariable_Raw { get	{ return lazy_MFChangeVariable_Raw.Value; } }
	public static Image MFChangeVariable { get { return lazy_MFChangeVariable.Value; } }
	public static Image MFChangeVariable_Unscaled { get	{ return lazy_MFChangeVariable_Unscaled.Value; } }
	public static Image MFChangeVariable_Half { get	{ return lazy_MFChangeVariable_Half.Value; } }
	public static Image MFChangeVariable_OneAndAHalf { get	{ return lazy_MFChangeVariable_OneAndAHalf.Value; } }
	public static Image MFChangeVariable_Double { get	{ return lazy_MFChangeVariable_Double.Value; } }	

	/// <summary>
	/// Size lookup for MFChangeVariable; the case order has no effect on the result because the
	/// switch matches on exact enum values.
	/// </summary>
	public static Image MFChangeVariableWithSize(IconSize iconSize) 
    {
        switch (iconSize)
        {
			case IconSize.Half: return MFChangeVariable_Half;
			case IconSize.Normal: return MFChangeVariable;
			case IconSize.NormalUnscaled: return MFChangeVariable_Unscaled;
			case IconSize.OneAndAHalf: return MFChangeVariable_OneAndAHalf;
			case IconSize.Double: return MFChangeVariable_Double;
        	default: throw new System.NotSupportedException($"MFChangeVariableWithSize does not support size {iconSize}");
        }
    }		

	/// <summary>
	/// MFClosePage properties, each a one-line forward to the lazy_ field with the same suffix.
	/// </summary>
	public static Image MFClosePage_Raw { get	{ return lazy_MFClosePage_Raw.Value; } }
	public static Image MFClosePage { get { return lazy_MFClosePage.Value; } }
	public static Image MFClosePage_Unscaled { get	{ return lazy_MFClosePage_Unscaled.Value; } }
	public static Image MFClosePage_Half { get	{ return lazy_MFClosePage_Half.Value; } }
	public static Image MFClosePage_OneAndAHalf { get	{ return lazy_MFClosePage_OneAndAHalf.Value; } }
	public static Image MFClosePage_Double { get	{ return lazy_MFClosePage_Double.Value; } }	

	/// <summary>
	/// Selects a MFClosePage image by IconSize; an unhandled size throws instead of returning null,
	/// so callers get no null from this method for lack of a case.
	/// </summary>
	public static Image MFClosePageWithSize(IconSize iconSize) 
    {
        switch (iconSize)
        {
			case IconSize.Half: return MFClosePage_Half;
			case IconSize.Normal: return MFClosePage;
			case IconSize.NormalUnscaled: return MFClosePage_Unscaled;
			case IconSize.OneAndAHalf: return MFClosePage_OneAndAHalf;
			case IconSize.Double: return MFClosePage_Double;
        	default: throw new System.NotSupportedException($"MFClosePageWithSize does not support size {iconSize}");
        }
    }		

	/// <summary>
	/// MFCreateList properties; the unsuffixed one is the Normal size choice, the _Raw one is only
	/// reachable directly.
	/// </summary>
	public static Image MFCreateList_Raw { get	{ return lazy_MFCreateList_Raw.Value; } }
	public static Image MFCreateList { get { return lazy_MFCreateList.Value; } }
	public static Image MFCreateList_Unscaled { get	{ return lazy_MFCreateList_Unscaled.Value; } }
	public static Image MFCreateList_Half { get	{ return lazy_MFCreateList_Half.Value; } }
	public static Image MFCreateList_OneAndAHalf { get	{ return lazy_MFCreateList_OneAndAHalf.Value; } }
	public static Image MFCreateList_Double { get	{ return lazy_MFCreateList_Double.Value; } }	

	/// <summary>
	/// Maps sizes for MFCreateList; e.g. IconSize.NormalUnscaled gives MFCreateList_Unscaled, not
	/// the unsuffixed MFCreateList.
	/// </summary>
	public static Image MFCreateListWithSize(IconSize iconSize) 
    {
        switch (iconSize)
        {
			case IconSize.Half: return MFCreateList_Half;
			case IconSize.Normal: return MFCreateList;
			case IconSize.NormalUnscaled: return MFCreateList_Unscaled;
			case IconSize.OneAndAHalf: return MFCreateList_OneAndAHalf;
			case IconSize.Double: return MFCreateList_Double;
        	default: throw new System.NotSupportedException($"MFCreateListWithSize does not support size {iconSize}");
        }
    }		

	/// <summary>
	/// MFCreateVariable properties, following the same suffix convention as the other icons in this
	/// class.
	/// </summary>
	public static Image MFCreateVariable_Raw { get	{ return lazy_MFCreateVariable_Raw.Value; } }
	public static Image MFCreateVariable { get { return lazy_MFCreateVariable.Value; } }
	public static Image MFCreateVariable_Unscaled { get	{ return lazy_MFCreateVariable_Unscaled.Value; } }
	public static Image MFCreateVariable_Half { get	{ return lazy_MFCreateVariable_Half.Value; } }
	public static Image MFCreateVariable_OneAndAHalf { get	{ return lazy_MFCreateVariable_OneAndAHalf.Value; } }
	public static Image MFCreateVariable_Double { get	{ return lazy_MFCreateVariable_Double.Value; } }	

	/// <summary>
	/// Size dispatch for MFCreateVariable, with one arm per handled IconSize and a throwing
	/// default.
	/// </summary>
	public static Image MFCreateVariableWithSize(IconSize iconSize) 
    {
        switch (iconSize)
        {
			case IconSize.Half: return MFCreateVariable_Half;
			case IconSize.Normal: return MFCreateVariable;
			case IconSize.NormalUnscaled: return MFCreateVariable_Unscaled;
			case IconSize.OneAndAHalf: return MFCreateVariable_OneAndAHalf;
			case IconSize.Double: return MFCreateVariable_Double;
        	default: throw new System.NotSupportedException($"MFCreateVariableWithSize does not support size {iconSize}");
        }
    }		

	/// <summary>
	/// MFDownloadFile properties; the getters add no copying or caching beyond what the lazy_
	/// field's Value provides.
	/// </summary>
	public static Image MFDownloadFile_Raw { get	{ return lazy_MFDownloadFile_Raw.Value; } }
	public static Image MFDownloadFile { get { return lazy_MFDownloadFile.Value; } }
	public static Image MFDownloadFile_Unscaled { get	{ return lazy_MFDownloadFile_Unscaled.Value; } }
	public static Image MFDownloadFile_Half { get	{ return lazy_MFDownloadFile_Half.Value; } }
	public static Image MFDownloadFile_OneAndAHalf { get	{ return lazy_MFDownloadFile_OneAndAHalf.Value; } }
	public static Image MFDownloadFile_Double { get	{ return lazy_MFDownloadFile_Double.Value; } }	

	/// <summary>
	/// Returns the MFDownloadFile variant for a size; e.g. IconSize.Half gives MFDownloadFile_Half.
	/// </summary>
	public static Image MFDownloadFileWithSize(IconSize iconSize) 
    {
        switch (iconSize)
        {
			case IconSize.Half: return MFDownloadFile_Half;
			case IconSize.Normal: return MFDownloadFile;
			case IconSize.NormalUnscaled: return MFDownloadFile_Unscaled;
			case IconSize.OneAndAHalf: return MFDownloadFile_OneAndAHalf;
			case IconSize.Double: return MFDownloadFile_Double;
        	default: throw new System.NotSupportedException($"MFDownloadFileWithSize does not support size {iconSize}");
        }
    }		

	/// <summary>
	/// MFEntitiesCommit properties, one per suffix, each backed by its own lazy_ field.
	/// </summary>
	public static Image MFEntitiesCommit_Raw { get	{ return lazy_MFEntitiesCommit_Raw.Value; } }
	public static Image MFEntitiesCommit { get { return lazy_MFEntitiesCommit.Value; } }
	public static Image MFEntitiesCommit_Unscaled { get	{ return lazy_MFEntitiesCommit_Unscaled.Value; } }
	public static Image MFEntitiesCommit_Half { get	{ return lazy_MFEntitiesCommit_Half.Value; } }
	public static Image MFEntitiesCommit_OneAndAHalf { get	{ return lazy_MFEntitiesCommit_OneAndAHalf.Value; } }
	public static Image MFEntitiesCommit_Double { get	{ return lazy_MFEntitiesCommit_Double.Value; } }	

	/// <summary>
	/// Size lookup for MFEntitiesCommit; the exception text names this method so a failure can be
	/// traced to this icon.
	/// </summary>
	public static Image MFEntitiesCommitWithSize(IconSize iconSize) 
    {
        switch (iconSize)
        {
			case IconSize.Half: return MFEntitiesCommit_Half;
			case IconSize.Normal: return MFEntitiesCommit;
			case IconSize.NormalUnscaled: return MFEntitiesCommit_Unscaled;
			case IconSize.OneAndAHalf: return MFEntitiesCommit_OneAndAHalf;
			case IconSize.Double: return MFEntitiesCommit_Double;
        	default: throw new System.NotSupportedException($"MFEntitiesCommitWithSize does not support size {iconSize}");
        }
    }		

	/// <summary>
	/// MFEntitiesDelete properties; like the others, only the _Raw variant is left out of the
	/// WithSize mapping.
	/// </summary>
	public static Image MFEntitiesDelete_Raw { get	{ return lazy_MFEntitiesDelete_Raw.Value; } }
	public static Image MFEntitiesDelete { get { return lazy_MFEntitiesDelete.Value; } }
	public static Image MFEntitiesDelete_Unscaled { get	{ return lazy_MFEntitiesDelete_Unscaled.Value; } }
	public static Image MFEntitiesDelete_Half { get	{ return lazy_MFEntitiesDelete_Half.Value; } }
	public static Image MFEntitiesDelete_OneAndAHalf { get	{ return lazy_MFEntitiesDelete_OneAndAHalf.Value; } }
	public static Image MFEntitiesDelete_Double { get	{ return lazy_MFEntitiesDelete_Double.Value; } }	

	/// <summary>
	/// Maps IconSize onto MFEntitiesDelete variants; e.g. IconSize.OneAndAHalf yields
	/// MFEntitiesDelete_OneAndAHalf.
	/// </summary>
	public static Image MFEntitiesDeleteWithSize(IconSize iconSize) 
    {
        switch (iconSize)
        {
			case IconSize.Half: return MFEntitiesDelete_Half;
			case IconSize.Normal: return MFEntitiesDelete;
			case IconSize.NormalUnscaled: return MFEntitiesDelete_Unscaled;
			case IconSize.OneAndAHalf: return MFEntitiesDelete_OneAndAHalf;
			case IconSize.Double: return MFEntitiesDelete_Double;
        	default: throw new System.NotSupportedException($"MFEntitiesDeleteWithSize does not support size {iconSize}");
        }
    }		

	/// <summary>
	/// MFEntitiesEdit properties forwarding to their lazy_ fields.
	/// </summary>
	public static Image MFEntitiesEdit_Raw { get	{ return lazy_MFEntitiesEdit_Raw.Value; } }
	public static Image MFEntitiesEdit { get { return lazy_MFEntitiesEdit.Value; } }
	public static Image MFEntitiesEdit_Unscaled { get	{ return lazy_MFEntitiesEdit_Unscaled.Value; } }
	public static Image MFEntitiesEdit_Half { get	{ return lazy_MFEntitiesEdit_Half.Value; } }
	public static Image MFEntitiesEdit_OneAndAHalf { get	{ return lazy_MFEntitiesEdit_OneAndAHalf.Value; } }
	public static Image MFEntitiesEdit_Double { get	{ return lazy_MFEntitiesEdit_Double.Value; } }	

	/// <summary>
	/// Size dispatch for MFEntitiesEdit; Normal and NormalUnscaled go to different properties and
	/// must stay distinct.
	/// </summary>
	public static Image MFEntitiesEditWithSize(IconSize iconSize) 
    {
        switch (iconSize)
        {
			case IconSize.Half: return MFEntitiesEdit_Half;
			case IconSize.Normal: return MFEntitiesEdit;
			case IconSize.NormalUnscaled: return MFEntitiesEdit_Unscaled;
			case IconSize.OneAndAHalf: return MFEntitiesEdit_OneAndAHalf;
			case IconSize.Double: return MFEntitiesEdit_Double;
        	default: throw new System.NotSupportedException($"MFEntitiesEditWithSize does not support size {iconSize}");
        }
    }		

	/// <summary>
	/// MFEntitiesRetrieve properties, six variants with the usual suffixes.
	/// </summary>
	public static Image MFEntitiesRetrieve_Raw { get	{ return lazy_MFEntitiesRetrieve_Raw.Value; } }
	public static Image MFEntitiesRetrieve { get { return lazy_MFEntitiesRetrieve.Value; } }
	public static Image MFEntitiesRetrieve_Unscaled { get	{ return lazy_MFEntitiesRetrieve_Unscaled.Value; } }
	public static Image MFEntitiesRetrieve_Half { get	{ return lazy_MFEntitiesRetrieve_Half.Value; } }
	public static Image MFEntitiesRetrieve_OneAndAHalf { get	{ return lazy_MFEntitiesRetrieve_OneAndAHalf.Value; } }
	public static Image MFEntitiesRetrieve_Double { get	{ return lazy_MFEntitiesRetrieve_Double.Value; } }	

	/// <summary>
	/// Picks a MFEntitiesRetrieve image by size; e.g. IconSize.Double returns
	/// MFEntitiesRetrieve_Double.
	/// </summary>
	public static Image MFEntitiesRetrieveWithSize(IconSize iconSize) 
    {
        switch (iconSize)
        {
			case IconSize.Half: return MFEntitiesRetrieve_Half;
			case IconSize.Normal: return MFEntitiesRetrieve;
			case IconSize.NormalUnscaled: return MFEntitiesRetrieve_Unscaled;
			case IconSize.OneAndAHalf: return MFEntitiesRetrieve_OneAndAHalf;
			case IconSize.Double: return MFEntitiesRetrieve_Double;
        	default: throw new System.NotSupportedException($"MFEntitiesRetrieveWithSize does not support size {iconSize}");
        }
    }		

	/// <summary>
	/// MFEntitiesRollback properties, each reading its own lazy_ field.
	/// </summary>
	public static Image MFEntitiesRollback_Raw { get	{ return lazy_MFEntitiesRollback_Raw.Value; } }
	public static Image MFEntitiesRollback { get { return lazy_MFEntitiesRollback.Value; } }
	public static Image MFEntitiesRollback_Unscaled { get	{ return lazy_MFEntitiesRollback_Unscaled.Value; } }
	public static Image MFEntitiesRollback_Half { get	{ return lazy_MFEntitiesRollback_Half.Value; } }
	public static Image MFEntitiesRollback_OneAndAHalf { get	{ return lazy_MFEntitiesRollback_OneAndAHalf.Value; } }
	public static Image MFEntitiesRollback_Double { get	{ return lazy_MFEntitiesRollback_Double.Value; } }	

	/// <summary>
	/// Size lookup for MFEntitiesRollback with the same five handled cases as its siblings.
	/// </summary>
	public static Image MFEntitiesRollbackWithSize(IconSize iconSize) 
    {
        switch (iconSize)
        {
			case IconSize.Half: return MFEntitiesRollback_Half;
			case IconSize.Normal: return MFEntitiesRollback;
			case IconSize.NormalUnscaled: return MFEntitiesRollback_Unscaled;
			case IconSize.OneAndAHalf: return MFEntitiesRollback_OneAndAHalf;
			case IconSize.Double: return MFEntitiesRollback_Double;
        	default: throw new System.NotSupportedException($"MFEntitiesRollbackWithSize does not support size {iconSize}");
        }
    }		

	/// <summary>
	/// MFEntityCast properties; the getters are pure forwards with no checks.
	/// </summary>
	public static Image MFEntityCast_Raw { get	{ return lazy_MFEntityCast_Raw.Value; } }
	public static Image MFEntityCast { get { return lazy_MFEntityCast.Value; } }
	public static Image MFEntityCast_Unscaled { get	{ return lazy_MFEntityCast_Unscaled.Value; } }
	public static Image MFEntityCast_Half { get	{ return lazy_MFEntityCast_Half.Value; } }
	public static Image MFEntityCast_OneAndAHalf { get	{ return lazy_MFEntityCast_OneAndAHalf.Value; } }
	public static Image MFEntityCast_Double { get	{ return lazy_MFEntityCast_Double.Value; } }	

	/// <summary>
	/// Returns the MFEntityCast variant for a size, throwing NotSupportedException for anything
	/// outside the five cases.
	/// </summary>
	public static Image MFEntityCastWithSize(IconSize iconSize) 
    {
        switch (iconSize)
        {
			case IconSize.Half: return MFEntityCast_Half;
			case IconSize.Normal: return MFEntityCast;
			case IconSize.NormalUnscaled: return MFEntityCast_Unscaled;
			case IconSize.OneAndAHalf: return MFEntityCast_OneAndAHalf;
			case IconSize.Double: return MFEntityCast_Double;
        	default: throw new System.NotSupportedException($"MFEntityCastWithSize does not support size {iconSize}");
        }
    }		

	/// <summary>
	/// MFEntityCreate properties, kept separate from the MFEntityCreateChange set that follows; the
	/// two share a name prefix but no lazy_ field.
	/// </summary>
	public static Image MFEntityCreate_Raw { get	{ return lazy_MFEntityCreate_Raw.Value; } }
	public static Image MFEntityCreate { get { return lazy_MFEntityCreate.Value; } }
	public static Image MFEntityCreate_Unscaled { get	{ return lazy_MFEntityCreate_Unscaled.Value; } }
	public static Image MFEntityCreate_Half { get	{ return lazy_MFEntityCreate_Half.Value; } }
	public static Image MFEntityCreate_OneAndAHalf { get	{ return lazy_MFEntityCreate_OneAndAHalf.Value; } }
	public static Image MFEntityCreate_Double { get	{ return lazy_MFEntityCreate_Double.Value; } }	

	/// <summary>
	/// Size dispatch for MFEntityCreate; e.g. IconSize.Normal yields the unsuffixed MFEntityCreate.
	/// </summary>
	public static Image MFEntityCreateWithSize(IconSize iconSize) 
    {
        switch (iconSize)
        {
			case IconSize.Half: return MFEntityCreate_Half;
			case IconSize.Normal: return MFEntityCreate;
			case IconSize.NormalUnscaled: return MFEntityCreate_Unscaled;
			case IconSize.OneAndAHalf: return MFEntityCreate_OneAndAHalf;
			case IconSize.Double: return MFEntityCreate_Double;
        	default: throw new System.NotSupportedException($"MFEntityCreateWithSize does not support size {iconSize}");
        }
    }		

	/// <summary>
	/// MFEntityCreateChange properties, each backed by a lazy_MFEntityCreateChange field of
	/// matching suffix.
	/// </summary>
	public static Image MFEntityCreateChange_Raw { get	{ return lazy_MFEntityCreateChange_Raw.Value; } }
	public static Image MFEntityCreateChange { get { return lazy_MFEntityCreateChange.Value; } }
	public static Image MFEntityCreateChange_Unscaled { get	{ return lazy_MFEntityCreateChange_Unscaled.Value; } }
	public static Image MFEntityCreateChange_Half { get	{ return lazy_MFEntityCreateChange_Half.Value; } }
	public static Image MFEntityCreateChange_OneAndAHalf { get	{ return lazy_MFEntityCreateChange_OneAndAHalf.Value; } }
	public static Image MFEntityCreateChange_Double { get	{ return lazy_MFEntityCreateChange_Double.Value; } }	

	/// <summary>
	/// Maps sizes for MFEntityCreateChange; editing a case here does not affect the MFEntityCreate
	/// mapping above.
	/// </summary>
	public static Image MFEntityCreateChangeWithSize(IconSize iconSize) 
    {
        switch (iconSize)
        {
			case IconSize.Half: return MFEntityCreateChange_Half;
			case IconSize.Normal: return MFEntityCreateChange;
			case IconSize.NormalUnscaled: return MFEntityCreateChange_Unscaled;
			case IconSize.OneAndAHalf: return MFEntityCreateChange_OneAndAHalf;
			case IconSize.Double: return MFEntityCreateChange_Double;
        	default: throw new System.NotSupportedException($"MFEntityCreateChangeWithSize does not support size {iconSize}");
        }
    }		

	/// <summary>
	/// MFExportMapping properties forwarding to their lazy_ fields.
	/// </summary>
	public static Image MFExportMapping_Raw { get	{ return lazy_MFExportMapping_Raw.Value; } }
	public static Image MFExportMapping { get { return lazy_MFExportMapping.Value; } }
	public static Image MFExportMapping_Unscaled { get	{ return lazy_MFExportMapping_Unscaled.Value; } }
	public static Image MFExportMapping_Half { get	{ return lazy_MFExportMapping_Half.Value; } }
	public static Image MFExportMapping_OneAndAHalf { get	{ return lazy_MFExportMapping_OneAndAHalf.Value; } }
	public static Image MFExportMapping_Double { get	{ return lazy_MFExportMapping_Double.Value; } }	

	/// <summary>
	/// Size lookup for MFExportMapping; e.g. IconSize.Half returns MFExportMapping_Half.
	/// </summary>
	public static Image MFExportMappingWithSize(IconSize iconSize) 
    {
        switch (iconSize)
        {
			case IconSize.Half: return MFExportMapping_Half;
			case IconSize.Normal: return MFExportMapping;
			case IconSize.NormalUnscaled: return MFExportMapping_Unscaled;
			case IconSize.OneAndAHalf: return MFExportMapping_OneAndAHalf;
			case IconSize.Double: return MFExportMapping_Double;
        	default: throw new System.NotSupportedException($"MFExportMappingWithSize does not support size {iconSize}");
        }
    }		

	/// <summary>
	/// MFGenerateDocument properties in the six usual variants.
	/// </summary>
	public static Image MFGenerateDocument_Raw { get	{ return lazy_MFGenerateDocument_Raw.Value; } }
	public static Image MFGenerateDocument { get { return lazy_MFGenerateDocument.Value; } }
	public static Image MFGenerateDocument_Unscaled { get	{ return lazy_MFGenerateDocument_Unscaled.Value; } }
	public static Image MFGenerateDocument_Half { get	{ return lazy_MFGenerateDocument_Half.Value; } }
	public static Image MFGenerateDocument_OneAndAHalf { get	{ return lazy_MFGenerateDocument_OneAndAHalf.Value; } }
	public static Image MFGenerateDocument_Double { get	{ return lazy_MFGenerateDocument_Double.Value; } }	

	/// <summary>
	/// Picks a MFGenerateDocument image by IconSize with the shared five-case mapping.
	/// </summary>
	public static Image MFGenerateDocumentWithSize(IconSize iconSize) 
    {
        switch (iconSize)
        {
			case IconSize.Half: return MFGenerateDocument_Half;
			case IconSize.Normal: return MFGenerateDocument;
			case IconSize.NormalUnscaled: return MFGenerateDocument_Unscaled;
			case IconSize.OneAndAHalf: return MFGenerateDocument_OneAndAHalf;
			case IconSize.Double: return MFGenerateDocument_Double;
        	default: throw new System.NotSupportedException($"MFGenerateDocumentWithSize does not support size {iconSize}");
        }
    }		

	/// <summary>
	/// MFImportMapping properties, separate from the MFExportMapping set despite the parallel
	/// naming.
	/// </summary>
	public static Image MFImportMapping_Raw { get	{ return lazy_MFImportMapping_Raw.Value; } }
	public static Image MFImportMapping { get { return lazy_MFImportMapping.Value; } }
	public static Image MFImportMapping_Unscaled { get	{ return lazy_MFImportMapping_Unscaled.Value; } }
	public static Image MFImportMapping_Half { get	{ return lazy_MFImportMapping_Half.Value; } }
	public static Image MFImportMapping_OneAndAHalf { get	{ return lazy_MFImportMapping_OneAndAHalf.Value; } }
	public static Image MFImportMapping_Double { get	{ return lazy_MFImportMapping_Double.Value; } }	

	/// <summary>
	/// Size dispatch for MFImportMapping; e.g. IconSize.NormalUnscaled returns
	/// MFImportMapping_Unscaled.
	/// </summary>
	public static Image MFImportMappingWithSize(IconSize iconSize) 
    {
        switch (iconSize)
        {
			case IconSize.Half: return MFImportMapping_Half;
			case IconSize.Normal: return MFImportMapping;
			case IconSize.NormalUnscaled: return MFImportMapping_Unscaled;
			case IconSize.OneAndAHalf: return MFImportMapping_OneAndAHalf;
			case IconSize.Double: return MFImportMapping_Double;
        	default: throw new System.NotSupportedException($"MFImportMappingWithSize does not support size {iconSize}");
        }
    }		

	/// <summary>
	/// MFJavaActionCall properties, each a direct read of its lazy_ field.
	/// </summary>
	public static Image MFJavaActionCall_Raw { get	{ return lazy_MFJavaActionCall_Raw.Value; } }
	public static Image MFJavaActionCall { get { return lazy_MFJavaActionCall.Value; } }
	public static Image MFJavaActionCall_Unscaled { get	{ return lazy_MFJavaActionCall_Unscaled.Value; } }
	public static Image MFJavaActionCall_Half { get	{ return lazy_MFJavaActionCall_Half.Value; } }
	public static Image MFJavaActionCall_OneAndAHalf { get	{ return lazy_MFJavaActionCall_OneAndAHalf.Value; } }
	public static Image MFJavaActionCall_Double { get	{ return lazy_MFJavaActionCall_Double.Value; } }	

	/// <summary>
	/// Returns the MFJavaActionCall variant for a size; e.g. IconSize.Double gives
	/// MFJavaActionCall_Double via lazy_MFJavaActionCall_Double.Value.
	/// </summary>
	public static Image MFJavaActionCallWithSize(IconSize iconSize) 
    {
        switch (iconSize)
        {
			case IconSize.Half: return MFJavaActionCall_Half;
			case IconSize.Normal: return MFJavaActionCall;
			case IconSize.NormalUnscaled: return MFJavaActionCall_Unscaled;
			case IconSize.OneAndAHalf: return MFJavaActionCall_OneAndAHalf;
			case IconSize.Double: return MFJavaActionCall_Double;
        	default: throw new System.NotSupportedException($"MFJavaActionCallWithSize does not support size {iconSize}");
        }
    }		

	/// <summary>
	/// _Raw variant of MFListDelete, read from lazy_MFListDelete_Raw.Value; as with every _Raw
	/// property, no WithSize method returns it.
	/// </summary>
	public static Image MFListDelete_Raw { get	{ return lazy_MFListDelete_Raw.Value; } }

}
