using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.EditActions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
	/// <summary>
	///     A document object that has a caption which may span multiple lines.
	/// </summary>
	internal interface IHasMultilineCaption : IDocumentObject
	{
		/// <summary>
		///     The caption of the object.
		/// </summary>
		string Caption { get; set; }
	}

	/// <summary>
	///     An object that reports its usages.
	/// </summary>
	public interface IHasUsages
	{
		/// <summary>
		///     Report the usages of this object through the given callback.
		/// </summary>
		void CollectUsages(AddUsageCallback addUsage);
	}

	/// <summary>
	///     An object that knows which help page describes it.
	/// </summary>
	public interface IHelpPageNameProvider
	{
		/// <summary>
		///     Get the name of the help page for this object.
		/// </summary>
		string GetHelpPageName();
	}

	/// <summary>
	///     Resolves icons for objects and types.
	/// </summary>
	public interface IIconManager
	{
		/// <summary>
		///     Get the icon for an object.
		/// </summary>
		[CanBeNull]
		Image GetIcon([NotNull] object obj);

		/// <summary>
		///     Get the icon for a type.
		/// </summary>
		[CanBeNull]
		Image GetIcon(Type type);

		/// <summary>
		///     Legacy (GDI+) version of <see cref="GetIcon(object)"/>
		/// </summary>
		[CanBeNull]
		System.Drawing.Image GetLegacyIcon([NotNull] object obj, IconSize iconSize = default(IconSize));

		/// <summary>
		///     Legacy (GDI+) version of <see cref="GetIcon(Type)"/>
		/// </summary>
		[CanBeNull]
		System.Drawing.Image GetLegacyIcon(Type type, IconSize iconSize = default(IconSize));
	}

	/// <summary>
	///     An object that can be referred to by an <see cref="Common.Identifier" />.
	/// </summary>
	public interface IIdentifiable : INamedObject, IStorageObject, IHasContext
	{
		/// <summary>
		///     The identifier of this object.
		/// </summary>
		Identifier Identifier { get; }
	}

	/// <summary>
	///     A view that displays an <see cref="IIdentifiable" />.
	/// </summary>
	public interface IIdentifiableView
	{
		/// <summary>
		///     Get the object that is displayed.
		/// </summary>
		IIdentifiable GetIdentifiable();
	}

	/// <summary>
	///     Identifies an <see cref="IIdentifiable" /> by name.
	/// </summary>
	public interface IIdentifier
	{
		/// <summary>
		///     The name that is referred to.
		/// </summary>
		string Name { get; }

		/// <summary>
		///     The type of the object that is referred to.
		/// </summary>
		Type ResolvedType { get; }

		/// <summary>
		///     Make this identifier refer to the same object as another identifier.
		/// </summary>
		void MakeIdenticalTo(IIdentifier newIdentifier);

		/// <summary>
		///     Get all identifiers that this identifier consists of.
		/// </summary>
		IEnumerable<IIdentifier> GetAllIdentifiers();

		/// <summary>
		///     Resolve this identifier in a certain context without using a cache.
		/// </summary>
		Result<IIdentifiable> ResolveUntypedUncached(IHasContext context);

		/// <summary>
		///     The document that holds the object this identifier refers to.
		/// </summary>
		Result<IDocument> GetDocument(IHasContext context);

		/// <summary>
		///     The text that is shown for this identifier in the debugger.
		/// </summary>
		string DebuggerDisplay { get; }
	}

	/// <summary>
	///     An identifier for objects of a certain type.
	/// </summary>
	public interface IIdentifier<out TIdentifiable> : IIdentifier where TIdentifiable : class, IIdentifiable
	{
		/// <summary>
		///     Resolve this identifier in a certain context without using a cache.
		/// </summary>
		IResult<TIdentifiable> ResolveUncached(IHasContext context);
	}

	/// <summary>
	///     Checks the invariants of a project.
	/// </summary>
	public interface IInvariantChecker
	{
		/// <summary>
		///     Get all violations of invariants in the given project.
		/// </summary>
		IEnumerable<InvariantViolation> CheckInvariants(IProject project);
	}

	/// <summary>
	///     Identifies an object within a document by name.
	/// </summary>
	public interface ILocalIdentifier
	{
		/// <summary>
		///     The name that is referred to.
		/// </summary>
		string Name { get; }

		/// <summary>
		///     The type of the object that is referred to.
		/// </summary>
		Type ReferredType { get; }

		/// <summary>
		///     Update the name after the referred object has been renamed.
		/// </summary>
		void UpdateName(IDocumentObject referredObject, string oldName, string newName);
	}

	/// <summary>
	///     A location in the project, for example the place where a problem occurs.
	/// </summary>
	public interface ILocation
	{
		/// <summary>
		///     Show this location to the user.
		/// </summary>
		void GoTo();

		/// <summary>
		///     The module (folder model) that this location is in.
		/// </summary>
		IModule GetModule();

		/// <summary>
		///     Get the text describing the module of this location.
		/// </summary>
		string GetModuleText();

		/// <summary>
		///     Get the text describing the document of this location.
		/// </summary>
		string GetDocumentText();

		/// <summary>
		///     Get the text describing the element of this location.
		/// </summary>
		string GetElementText();

		/// <summary>
		///     Indicate whether this location comes from the App Store.
		/// </summary>
		bool FromAppStore { get; }
	}

	/// <summary>
	///     A <see cref="INamedDocument" /> is a <see cref="IDocument" /> that has a user-defined name and which can be
	///     selected in the Project Explorer. This includes entities, microflows, association, constants, ...
	/// </summary>
	public interface INamedDocument : IDocument, IStorageUnit, INamedDocumentObject, IDocumentedObject, IIdentifiable, ICopyable, IDeletable
	{
		/// <summary>
		///     Indicate whether this object is marked for exclusion from all projects.
		/// </summary>
		bool Excluded { get; set; }

		/// <summary>
		///     Get the <see cref="IFolder" /> that holds the document.
		/// </summary>
		IFolder Container { get; set; }

		/// <summary>
		///     Get the document type of this document, e.g. <see cref="IEntity" /> for <see cref="IEntity" />
		/// </summary>
		INamedDocumentType DocumentType { get; }

		/// <summary>
		///     Gets whether documents is used implicitly (<see cref="Microflows.IMicroflow" />s, for instance, which are
		///     used by names).
		///     If set, we can't properly rename them and restrict the user from doing that.
		/// </summary>
		bool UsedImplicitly { get; }

		/// <summary>
		///     Rename this object in-place only if an associated editor tab is open.
		/// </summary>
		/// <param name="newName">new name for the document</param>
		/// <returns>whether a rename was performed</returns>
		bool RenameTabbedDocument(string newName);

		/// <summary>
		///     Rename this document in-place (only preferably via the CAS object).
		///     This will have the side effect of renaming outgoing references!
		/// </summary>
		/// <param name="newName">the new name for the document</param>
		void UnsafeRename(string newName);

		/// <summary>
		///     Move the file relating to this document to a different module under a potentially new name.
		/// </summary>
		/// <param name="mode">whether this operation is undoable</param>
		/// <param name="newModule">the module to move it to</param>
		/// <param name="newName">the new name of the document</param>
		/// <returns>whether the move operation was successful (user may abort)</returns>
		bool MoveFile(ActionMode mode, IModule newModule, string newName);

		/// <summary>
		///     Rename this object.
		/// </summary>
		/// <param name="mode">whether this operation is undoable</param>
		/// <param name="newName">the new name for the document</param>
		/// <param name="confirm">whether the user has the opportunity to abort</param>
		/// <returns>whether the operation was performed (false if misconfirmed or the name was invalid)</returns>
		bool Rename(ActionMode mode, string newName, bool confirm = true);

		/// <summary>
		///     Get the relative path on disk where this object (and all its siblings) are stored.
		///     This could be invalid if not all parent folders are set (see <see cref="Zenranix.Modeler.Utility.Option{T}.HasValue" />)!
		/// </summary>
		Option<string> GetRelativeFilePath();
	}

	/// <summary>
	///     Base interface for document categories; used by the filter pane in the type dialog.
	/// </summary>
	public interface INamedDocumentCategory
	{
		/// <summary>
		///     The name of this category.
		/// </summary>
		string Name { get; }

		/// <summary>
		///     A relative weight for this category; the heaviest one is placed at the bottom and the lightest
		///     at the top (where the free-text filter is).
		/// </summary>
		float Weight { get; }
	}

	/// <summary>
	///     An identifier for an <see cref="INamedDocument" />.
	/// </summary>
	public interface INamedDocumentIdentifier : IIdentifier
	{
		/// <summary>
		///     Resolve this identifier in a certain <see cref="IProject" />. May return null if not found.
		/// </summary>
		INamedDocument ResolveAsDocument(IHasContext context);
	}

	/// <summary>
	///		This interface represents the type of a named document. That is, it knows about how a document with this type
	///		looks like in the Project Explorer, which icon to use, how to create instances, and so forth.
	///		Types are singletons.
	/// </summary>
	[RegisterAll]
	public interface INamedDocumentType : IDocumentType
	{
		/// <summary>
		///     Gets the 'owning type' of this type. It's an arbitrary category most often the same as the type.
		/// </summary>
		string Namespace { get; }

		/// <summary>
		/// Gets the name configuration for documents of this type.
		/// </summary>
		NameConfig NameConfig { get; }

		/// <summary>
		///     Create a new identifier to identify objects of a certain name and type.
		/// </summary>
		Identifier CreateIdentifier(IModule module, string name);
	}

	/// <summary>
	///     This interface represents the type of a named document within the user interface sense.
	///     It knows about the description, Toolbox tab ordering and other user interface related properties.
	/// </summary>
	[RegisterAll]
	public interface INamedDocumentTypeView
	{
		/// <summary>
		///     Gets the type that this instance represents.
		/// </summary>
		Type Type { get; }

		/// <summary>
		///     Gets the name for these document types. Types are identified by their names.
		/// </summary>
		String Name { get; }

		/// <summary>
		///     Gets the icon for this document type.
		/// </summary>
		/// <remarks>
		///     The icon may be null.
		/// </remarks>
		Image EtoIcon { get; }

		/// <summary>
		///     Gets the icon for this document type.
		/// </summary>
		/// <remarks>
		///     The icon may be null.
		/// </remarks>
		System.Drawing.Image Icon { get; }

		/// <summary>
		///     Indicates whether this type is visible to the user.
		/// </summary>
		bool Visible { get; }

		/// <summary>
		///     Gets the category in the toolbox where this type should appear.
		/// </summary>
		INamedDocumentCategory Category { get; }

		/// <summary>
		///     Gets the naming prefix for hint the User a good name - does not have any business logic.
		/// </summary>
		String NamePrefix { get; }

		/// <summary>
		///     Gets the weight of the object type, indicating the position within the toolbox tab.
		///     Lightest go first.
		/// </summary>
		float Weight { get; }

		/// <summary>
		/// When true, the tab editor for a document created through this type is opened right after
		/// creation.
		/// </summary>
		bool EditNewDocument { get; }

		/// <summary>
		///     Create a new document of this type within a certain folder and module.
		/// </summary>
		Option<INamedDocument> CreateDocument(IFolder container, string suggestedName = null);

		/// <summary>
		///     Create a new <see cref="ProjectExplorerNode" /> for this document type, given an actual document.
		///     This will be used when an existing document is loaded into the project and the <see cref="ProjectExplorerNode" />
		///     has to be initialized.
		/// </summary>
		ProjectExplorerNode CreateDocumentNode(IExplorerOperations explorerOperations, INamedDocument doc, ProjectExplorerTreeInfo info);

		/// <summary>
		///		Get the find documents entry for this document type.
		/// </summary>
		IFindDocumentsEntry GetFindDocumentsEntry();
	}

	/// <summary>
	///     This interface represents a class that knows how to create an icon for a certain object.
	///     Classes of objects should implement this interface to control the icon they're displayed with.
	///     There is (and will likely be) a generic API for registering new icon providers.
	///     Even though the provider indicates what kind of objects they can provide icons for
	///     (so either checking if <see cref="Type" /> is a base or if <see cref="Type" /> directly matches),
	///     they still have to cast input objects to the right interface.
	///     This is pretty ugly, but it's there for consistency.
	/// </summary>
	[RegisterAll]
	public interface IObjectIconProvider
	{
		/// <summary>
		///     Get the type of objects that this provider can provide icons for.
		/// </summary>
		Type Type { get; }

		/// <summary>
		///     Get the weight of this provider for a certain type, indicating when it should be used over other providers.
		///     Lighter goes first. If two objects have the same weight, an undefined one of them wins.
		/// </summary>
		int Weight { get; }

		/// <summary>
		///     Get the icon for an object.
		/// </summary>
		[CanBeNull]
		Image GetIcon(object obj);

		/// <summary>
		///     Get the icon for an object.
		/// </summary>
		[CanBeNull]
		System.Drawing.Image GetLegacyIcon(object obj);
	}

	/// <summary>
	///     Perform some initialization of a certain <see cref="IDocumentObject" /> after it has been inserted into a
	///     <see cref="IFolder" />.
	/// </summary>
	public interface IPostInsert : IDocumentObject
	{
		/// <summary>
		///     Do whatever further initialization you need here.
		/// </summary>
		void OnPostInsert();
	}

	/// <summary>
	///     This is an interface that lets upper level code add problems to a project (errors, warnings, etc).
	/// </summary>
	public interface IProblem
	{
		/// <summary>
		///     Adds a name to the problem. Think of this as the Java exception class.
		/// </summary>
		IProblem Named(string name);

		/// <summary>
		///     Add the document that this error refers to. This is useful so that the user can double click the message in the
		///     error window.
		///     Writing code in which you always give the exact locations pointing to the error is very hard at this moment.
		/// </summary>
		IProblem At(IDocumentObject obj);

		/// <summary>
		///     Add the location.
		/// </summary>
		[PublicAPI]
		IProblem At(ILocation location);

		/// <summary>
		///     Add the document where this problem occurs, and specify details about this location.
		///     The details may not be too long, typically a property name is sufficient.
		///     Again, this will make it easier for the user to track down where the problem is.
		/// </summary>
		IProblem At(IDocumentObject obj, string locationDetails);

		/// <summary>
		///     Add the document and set the location details to the given property name (according to reflection).
		/// </summary>
		IProblem AtProperty(IDocumentObject obj, string propertyName);

		/// <summary>
		///     Add the document and set the location details to the given property name, retrieved on demand.
		///     The delegate is only called when this is really necessary. It's a large performance issue to call reflection to
		///     resolve a property
		///     by name. Usually you can spot these easily in the 'Check' method because calls are made to the low-level 'Add'
		///     calls.
		/// </summary>
		IProblem AtProperty(IDocumentObject obj, Func<string> getPropertyName);

		/// <summary>
		///     Add the module that this problem occurs in. No need to call this with <see cref="At(Zenranix.Modeler.Common.IDocumentObject)" />
		///     because it will be resolved automatically in 'Check'.
		///     However, this can be handy for association errors where it is ambiguous which module owns the error.
		/// </summary>
		[PublicAPI]
		IProblem AtModule(IModule module);

		/// <summary>
		///     Add the specified locations to the problem.
		/// </summary>
		[PublicAPI]
		IProblem AtLocations<TLocation>(IEnumerable<TLocation> locations) where TLocation : ILocation;

		/// <summary>
		///     Add multiple documents where this problem occurs (if you used two at the same time we wouldn't know which
		///     object you're talking about).
		///     No need to specify location details here because opening a document twice is too much silliness.
		/// </summary>
		IProblem AtMany<TObj>(IEnumerable<TObj> objs) where TObj : IDocumentObject;

		/// <summary>
		///     Add tasks to this problem, they will show up as "Quickfix" actions above the problem text.
		/// </summary>
		IProblem AddTasks(Action<TaskRegistry> action);

		/// <summary>
		///     Add tasks that also need an updater factory to change the model.
		/// </summary>
		IProblem AddTasks(Action<ITaskRegistry, Zenranix.Modeler.Operations.IUpdaterFactory> action);

		/// <summary>
		///     Include some details for this problem. Detailed text has a different color, is only shown once and usually starts
		///     with a "Details: " prefix. It's useful to provide a concise message summary with the main 'Add' and additional
		///     details with this method.
		/// </summary>
		[PublicAPI]
		IProblem Details(string detailsText);

		/// <summary>
		///		Add studio specific information to a problem
		/// </summary>
		/// <param name="message">The message to display</param>
		/// <param name="docsUrl">The URL to the documentation page for this problem</param>
		/// <returns>The problem with studio information added</returns>
		IProblem StudioInformation(string message, string docsUrl);
	}

	/// <summary>
	///     This interface represents a single problem in the problem collection.
	///     Each problem has a target object (may be empty) and may contain tasks (may also be empty, for now).
	/// </summary>
	public interface IProblemInfo
	{
		/// <summary>
		///     The name of the problem, used when performing operations. This cannot always be filled.
		/// </summary>
		[CanBeNull]
		string Name { get; }

		/// <summary>
		///     The severity of the problem, see <see cref="ProblemSeverity" />.
		/// </summary>
		ProblemSeverity Severity { get; }

		/// <summary>
		///     The message of the problem.
		/// </summary>
		string Message { get; }

		/// <summary>
		///     The detailed message of a problem; this is a listing of proposed solutions, technical details, etc.
		/// </summary>
		string DetailsText { get; }

		/// <summary>
		///     All associated locations; are shown below context sensitive (maybe unnamed) tasks.
		/// </summary>
		ReadOnlyList<ILocation> Locations { get; }

		/// <summary>
		///     Get tool strip items to display and open this location.
		/// </summary>
		void GetToolStripItems(List<ToolStripItem> items);

		/// <summary>
		///     A string ID of this error message; you can use this in order to localize the error message in the modeler.
		/// </summary>
		string ErrorCode { get; }

		/// <summary>
		///     if <see cref="ErrorCode" /> is filled in.
		/// </summary>
		bool HasErrorCode { get; }

		/// <summary>
		///     The arguments for this error message; they're used to format the placeholders in the error message and are
		///     associated with a key.
		/// </summary>
		Dictionary<string, string> Arguments { get; }

		/// <summary>
		///     The docs url belonging to the problem
		/// </summary>
		string DocsUrl { get; }

		/// <summary>
		///     The Studio specific messages that is added to the problem
		/// </summary>
		string StudioMessage { get; }

		/// <summary>
		///     The Studio specific docs url belonging to the problem
		/// </summary>
		string StudioDocsUrl { get; }

		/// <summary>
		///     The associated (task) categories of the problem
		/// </summary>
		IEnumerable<TaskCategory> GetAssociatedTaskCategories();
	}

	/// <summary>
	/// Collection that project checks write their findings into; every Add method returns an
	/// IProblem so the caller can chain locations, names, details and tasks onto it.
	/// </summary>
	public interface IProblems
	{
		/// <summary>
		///     Get whether there is an error at all (this ignores warnings and deprecations).
		/// </summary>
		bool HasErrors { get; }

		/// <summary>
		///     Get the usages collection which is used during checking.
		/// </summary>
		IUsages Usages { get; }

		/// <summary>
		///     Every usage of the usages collection used during checking.
		/// </summary>
		IEnumerable<Usage> GetAllUsages();

		/// <summary>
		///     Get all problems as an iterator.
		/// </summary>
		IEnumerable<IProblemInfo> GetAllProblems();

		/// <summary>
		///     Add a check error. This will indicate that something is wrong, but something that doesn't result in
		///     incomplete or corrupt models. Or, at least, can't be recovered from.
		/// </summary>
		IProblem AddError(ProblemDescription error);

		/// <summary>
		///     Add a check error. This will indicate that something is wrong, but something that doesn't result in
		///     incomplete or corrupt models. Or, at least, can't be recovered from.
		/// </summary>
		[StringFormatMethod("messageFormat")]
		IProblem LegacyAddError(string messageFormat, params object[] args);

		/// <summary>
		///     Add a check warning. This will indicate that something is wrong, but something that doesn't result in incomplete
		///     or corrupt models.
		/// </summary>
		IProblem AddWarning(ProblemDescription warning);

		/// <summary>
		///     Indicate that there is something wrong here, but that it operates without issues nonetheless. However, the modeler
		///     can be updated to support it better in the future. If so, then it's better to replace it with a more supported
		///     option.
		/// </summary>
		IProblem AddDeprecation(ProblemDescription deprecation);

		/// <summary>
		///     Indicate that there is something wrong here, but that it operates without issues nonetheless. However, the modeler
		///     can be updated to support it better in the future. If so, then it's better to replace it with a more supported
		///     option.
		/// </summary>
		[StringFormatMethod("messageFormat")]
		IProblem LegacyAddDeprecation(string messageFormat, params object[] args);

		/// <summary>
		///     Add an existing problem to this collection
		/// </summary>
		void AddProblem(Problem problem);

		/// <summary>
		///     Add a list of existing problems to this collection.
		/// </summary>
		void AddProblems(IEnumerable<Problem> problemsToAdd);

		/// <summary>
		///     Record the usages found in a document in the usages collection used during checking.
		/// </summary>
		void AddUsages(IDocumentObject document, IList<Usage> usages);

		/// <summary>
		///     A copy of this collection that shares its usages but starts with no problems.
		/// </summary>
		IProblems CopyWithoutProblems();
	}

	/// <summary>
	///     This interface describes safe renaming.
	///     The idea is that externally visible attributes contain the name of another document (stored as an
	///     <see cref="Identifier" />).
	///     These attributes will contain the name of a microflow for instance, but could be removed manually. An entire set
	///     of potentially outdated attributes can be provided by an
	///     <see cref="IReferenceAttributeProvider" />. A good example of reference attributes are cookies that are accessed
	///     through
	///     the idiom 'abc'.&lt;string&gt;CookieValue(aaa) where 'abc' is the name of a cookie. Renaming the cookie should
	///     rename the
	///     reference to that cookie as well.
	///     This interface must be implemented if (as just mentioned) an object exposes reference attributes. There are a bunch
	///     of
	///     default implementations provided, which can be used like:
	///     RenameReferencesIn(obj, oldIdentifier) { perform safe rename for entity with oldIdentifier for any attribute in the
	///     object };
	///     RenameReferencesIn(obj, MicroflowRenamer(oldIdentifier)) { perform safe rename for microflow with oldIdentifier for
	///     any attribute in the object };
	///     RenameReferencesIn(obj, oldIdentifier, MicroflowRenam(...)) { combine both of the above renamers };
	///     Note on casting: the place we need to find and replace identifiers is not always easy to detect and often involves
	///     casts:
	///     The identifier might be used by using StringTemplates, by casting to another string or blindly passing it to
	///     StringIdentifier&lt;T&gt;
	///     constructors.
	/// </summary>
	public interface ISafeDocumentRenamer
	{
		/// <summary>
		///     Perform a rename of an <see cref="INamedDocument" /> in-place in a certain document.
		///     The <paramref name="oldIdentifier" /> is the old name (its path) of the document and
		///     the <paramref name="document" /> is the document for which to implement a safe rename.
		/// </summary>
		void Rename(INamedDocument document, Identifier oldIdentifier, string proposedName);
	}

	/// <summary>
	///     A provider for searching in a certain set of contexts.
	/// </summary>
	[RegisterAll]
	public interface ISearchProvider
	{
		/// <summary>
		///     Indicate the order for insertion in the combobox (lowest comes first).
		/// </summary>
		int Order { get; }

		/// <summary>
		///     Indicate whether this editor provides a search provider.
		/// </summary>
		bool Available { get; }

		/// <summary>
		///     Perform a search if necessary. Note that the implementor of this method may choose to ignore this other method, so
		///     all necessary calls should be made inside this method.
		/// </summary>
		void PerformSearch(IFindResultsProvider findResultsProvider);

		/// <summary>
		///     Go to next or previous search result. This does not perform a search by itself, so this method indicates that
		///     results have been
		///     requested.
		/// </summary>
		void ShowNextResult();

		/// <summary>
		///     Go to next or previous search result. This does not perform a search by itself, so this method indicates that
		///     results have been
		///     requested.
		/// </summary>
		void ShowPreviousResult();
	}

	/// <summary>
	///     A separate interface for ISearchProvider to return the current searchprovider control
	/// </summary>
	public interface ISearchProviderFactory
	{
		/// <summary>
		///     Get the current searchprovider control
		/// </summary>
		ISearchProvider SearchProvider { get; }
	}

	/// <summary>
	/// Abstraction for an action that supports search
	/// </summary>
	public interface ISearchableAction
	{
		/// <summary>
		/// Relevant texts to be searched over
		/// </summary>
		IEnumerable<string> Texts { get; }
	}

	/// <summary>
	///     When we're searching a certain document, we would like to search other areas as well, like page properties
	///     etc. This interface marks search providers as secondary, meaning that there must already be a primary search
	///     provider.
	/// </summary>
	public interface ISecondarySearchProvider
	{
		/// <summary>
		///     Perform a search in the active document (called upon launching the dialog, after pressing enter or after
		///     changing the search terms)
		/// </summary>
		void PerformSearch(IFindResultsProvider findResultsProvider);

		/// <summary>
		///     Show the next or previous search result, called when the user presses the respective buttons in the dialog window
		/// </summary>
		void ShowNextResult();

		/// <summary>
		///     Show the next or previous search result, called when the user presses the respective buttons in the dialog window
		/// </summary>
		void ShowPreviousResult();
	}

	/// <summary>
	///     Some model elements like the project and modules provide access to the selected element, i.e. the element
	///     selected in the project explorer
	/// </summary>
	public interface ISelectedObjectProvider
	{
		/// <summary>
		///     An event that is fired when the selected object has changed within the selection context
		/// </summary>
		event Action SelectedObjectChanged;

		/// <summary>
		///     The selected object within the selection context
		/// </summary>
		object SelectedObject { get; }
	}

	/// <summary>
	/// Exposes the selection inside a tabbed editor, separate from the single selected object that
	/// ISelectedObjectProvider reports.
	/// </summary>
	public interface ISelectionHandler
	{
		/// <summary>
		/// The contents of any selection within the tabbed editor
		/// </summary>
		Selection Selection { get; }
	}

	/// <summary>
	/// <see cref="IModelElement"/>s that implement this interface can hide themselves as selectable element,
	/// for example for elements that cannot be selected due to transition rules in Zenranix Studio.
	/// </summary>
	public interface ISometimesSelectableElement
	{
		/// <summary>
		/// Determine if the element can be selected by the user.
		/// </summary>
		bool IsSelectable { get; }
	}

	/// <summary>
	/// An editor shown as a tab for one document. It combines the dockable content, edit actions
	/// such as copy and paste, and both kinds of selection, so the tab manager and tool windows
	/// only need this one interface.
	/// </summary>
	public interface ITabbedEditor : IDockableWindowContent, IBindable, IEditActionHandler, ISelectedObjectProvider, ISelectionHandler
	{
		/// <summary>
		///     Fired when the tools for the current editor have changed (for example, a mode was activated and new tools are
		///     populated)
		/// </summary>
		event Action ToolsChanged;

		/// <summary>
		///     Fired when the editor changed its title or changed its contents.
		/// </summary>
		event Action TabsUpdateRequested;

		/// <summary>
		///     Get the document that is being edited by this editor. It's best to keep a direct reference to the document that is
		///     being
		///     edited as long as possible when changing the UI as that object gets reconstructed all the time, which can
		///     occasionally
		///     yield sneaky NullReferenceExceptions.
		/// </summary>
		IDocument Document { get; }

		/// <summary>
		///     Get the title of the editor, which is shown in the tab control.
		/// </summary>
		string Title { get; }

		/// <summary>
		///     Get whether the document has been modified, i.e. whether there are unsaved changes.
		/// </summary>
		bool IsModified { get; }

		/// <summary>
		///     Indicate whether the document is read-only (no changes can be made) or not.
		/// </summary>
		bool IsReadonly { get; }

		/// <summary>
		///     Indicate that no tool is active at the moment, allowing drag and drop editing
		/// </summary>
		bool IsInNeutralMode { get; }

		/// <summary>
		///     Check if an item is being dragged. While an item is being dragged, the editor can't be closed.
		/// </summary>
		bool IsDragging { get; }

		/// <summary>
		///     Fetch new information about the editor.
		/// </summary>
		void RebuildContents();

		/// <summary>
		///     Focus the editor surface for use
		/// </summary>
		void Focus();

		/// <summary>
		///     Focus a certain element that has <see cref="FocusInfo.Focus" /> set and/or mark it marked
		/// </summary>
		void FocusElement(FocusInfo focusInfo);

		/// <summary>
		///     Edit the properties of a certain object using the active modal editor.
		/// </summary>
		void EditProperties(object obj);

		/// <summary>
		///     Save the current editor to disk and raise the correct events.
		/// </summary>
		void Save();

		/// <summary>
		///     Get a collection of toolbox tabs
		/// </summary>
		/// <returns>A collection of toolbox tabs to show in the toolbox</returns>
		IEnumerable<ToolboxTab> GetTools();

		/// <summary>
		///     Get the object in this editor that knows which object is currently selected (for updating the Properties tool
		///     window).
		/// </summary>
		ISelectedObjectProvider GetSelectedObjectProvider();

		/// <summary>
		///	Determine if <see cref="EditProperties"/> can be called with the given object, without actually invoking it.
		/// </summary>
		bool CanEditProperties(object obj);

		/// <summary>
		///     Deregisters calls to EditProperties and OnClosed - these calls are sometimes the result of the
		///     edit box losing focus, so this removes a source of inconsistency.
		/// </summary>
		void DeregisterFinishEditing();

		/// <summary>
		///     Discard all changes in this editor and revert to what's on disk.
		///     This will raise all the events that are necessary to update singletons
		///     and should never cause the editor to be closed.
		/// </summary>
		void Discard();

		/// <summary>
		///		Get an object that contains loose data, from a connector
		/// </summary>
		/// <returns>Returns null when no loose data is available</returns>
		IConnectorData GetConnectorData();

		/// <summary>
		///		Check if connector nodes are active
		/// </summary>
		/// <returns>True when connector nodes are active</returns>
		bool CanActivateConnectorNodes();

		/// <summary>
		/// Handle logic when editor is switched to
		/// </summary>
		void Shown();

		/// <summary>
		///		Get called when the editor is closed
		/// </summary>
		void OnTabClosed();

		/// <summary>
		///		Get called when the window is resized
		/// </summary>
		void OnSizeChanged();
	}

	/// <summary>
	///     Since icons are somewhat hierarchically bound to types,
	///     it's handy to compute them once and traverse class hierarchies
	///     rather than rebuilding the entire collection each time.
	///     Instances are runtime singletons. <see cref="TypeBasedIconProvider" /> is a reference implementation.
	/// </summary>
	[RegisterAll]
	public interface ITypeIconProvider
	{
		/// <summary>
		///     Resolve an icon for a certain type. This doesn't do registration or anything like that automatically,
		///     maybe implementors will do that.
		/// </summary>
		[CanBeNull] Image GetIcon(Type type);

		/// <summary>
		///     Get an order value, items with a lower value should be listed first
		/// </summary>
		int Weight { get; }

		/// <summary>
		///     Legacy (GDI+) version of <see cref="GetIcon"/>
		/// </summary>
		[CanBeNull]
		System.Drawing.Image GetLegacyIcon(Type type, IconSize iconSize);
	}

	/// <summary>
	///     A usage finder is a means to find all usages of a certain module or of an arbitrary object.
	///     It is based on <see cref="Usages" />.
	/// </summary>
	public interface IUsageFinder
	{
		/// <summary>
		///     Find the usages of an object in the Search.Usage window.
		/// </summary>
		void FindUsages(IIdentifiable identifiable);

		/// <summary>
		///     Find usages across module boundaries.
		/// </summary>
		void FindExternalUsages(IModule module);
	}

	/// <summary>
	///     A usage is either an association for a domain model, or and element for a page, or, ... etc.
	/// </summary>
	public interface IUsages
	{
		/// <summary>
		///     For lift and shift, identifiers that do not have their own model role but always need one.
		///     Example: usage names in model navigation like language names that have their own user roles.
		///     These are copied whenever the entity is copied; this is a somewhat hacky solution but it solves
		///     dependencies reliably.
		/// </summary>
		HashSet<IIdentifier> IdsThatNeedModuleRoles { get; }

		/// <summary>
		///     Find the usages of a certain <see cref="Identifier" /> so that we could, for instance, display a list of usages in
		///     the UI.
		/// </summary>
		/// <param name="skipContainedReferences">
		///     if set, doesn't report references that are only usages because a container, or container of a container, has a
		///     reference.
		/// </param>
		/// <param name="onlyRelevantReferences">if set, don't report references that aren't so relevant, like design properties.</param>
		[PureAttribute]
		IList<Usage> FindUsagesOf(IStorageObject obj, IIdentifier identifier, bool skipContainedReferences = false, bool onlyRelevantReferences = false);

		/// <summary>
		///     Get a unique name, given a prefix and a collection of existing names.
		///     This method also ascertains that type identifiers don't clash.
		/// </summary>
		[PureAttribute]
		string GetUniqueName(string prefix, IEnumerable<string> existingNames, Func<string, Identifier> createId = null);

		/// <summary>
		///     Find all usages as a flat list.
		/// </summary>
		[PureAttribute]
		ReadOnlyList<Usage> GetAllUsages();

		/// <summary>
		///     Add a usage found while checking.
		/// </summary>
		void AddUsage(Usage usage);
	}

	/// <summary>
	///     Implementors of this class can perform low-level source control operations.
	///     At the moment, you can move, delete and revert both directories and files.
	/// </summary>
	public interface IVersionedFileSystemUpdater
	{
		/// <summary>
		///     Move a file.
		///     A resource is usually a module whose name is given in the first argument.
		/// </summary>
		bool MoveFile(ActionMode mode, string resourceName, string srcFilePath, string dstFilePath);

		/// <summary>
		///     Delete a file.
		/// </summary>
		void DeleteFile(string resourceName, string filePath);

		/// <summary>
		///     Revert a file or date, typically used when an action did not succeed.
		/// </summary>
		void Revert(string path);

		/// <summary>
		///     Move a directory.
		/// </summary>
		bool MoveDirectory(string resourceName, string srcDir, string dstDir);

		/// <summary>
		///     Remove a directory.
		/// </summary>
		void DeleteDirectory(string resourceName, string dir);
	}

	/// <summary>
	///     Used to handle resources within the project folder on disk that are not under Version Control.
	/// </summary>
	[RegisterAll]
	public interface IVersionedResourceHandler
	{
		/// <summary>
		///     Checks if a given file or folder should be handled by the extension
		/// </summary>
		/// <param name="path">The full path to the folder or file</param>
		/// <returns>True if the path should be handled by the extension</returns>
		bool CanHandle(string path);

		/// <summary>
		///     Moves the given file to a new location on disk
		/// </summary>
		/// <param name="srcFilePath">The current full path to the file</param>
		/// <param name="dstFilePath">The new location of the file</param>
		void MoveFile(string srcFilePath, string dstFilePath);

		/// <summary>
		///     Moves the given folder to a new location on disk
		/// </summary>
		/// <param name="srcDir">The current full path to the folder</param>
		/// <param name="dstDir">The new location of the folder</param>
		void MoveDirectory(string srcDir, string dstDir);

		/// <summary>
		///     Deletes the given file
		/// </summary>
		/// <param name="filePath">The path to the file</param>
		void DeleteFile(string filePath);

		/// <summary>
		///     Deletes the given folder
		/// </summary>
		/// <param name="dir">The path to the folder</param>
		void DeleteDirectory(string dir);

		/// <summary>
		///     Reverts changes to the given path
		/// </summary>
		/// <param name="path">The path to revert to</param>
		void Revert(string path);
	}

	/// <summary>
	///     The severity of a problem; this determines what is displayed in the UI,
	///     and how exactly the checks are run (we have different error levels - ones that only show
	///     with '--strict').
	/// </summary>
	public enum ProblemSeverity
	{
		/// <summary>
		/// The numeric values are explicit, so code that stores or compares them as numbers keeps
		/// its meaning; Deprecation is 2 even though it weighs less than Error, so comparing by
		/// number does not rank severity.
		/// </summary>
		Warning = 0,
		Error = 1,
		Deprecation = 2
	}

	/// <summary>
	/// A three-valued answer; Both means the condition holds in some cases and not in others.
	/// </summary>
	internal enum Trool
	{
		/// <summary>
		/// Holds in every case.
		/// </summary>
		Yes,
		/// <summary>
		/// Holds in no case.
		/// </summary>
		No,
		/// <summary>
		/// Holds in some cases only, so a caller cannot treat it as either Yes or No.
		/// </summary>
		Both
	}

	/// <summary>
	/// Specifies the vertical positioning of the popup upon anchoring.
	/// </summary>
	public enum VerticalAlignment
	{
		/// <summary>
		/// Position the popup such that the top of the popup is aligned with the top of the anchor edge
		/// and the popup grows downward from the top.
		/// </summary>
		Top,
		/// <summary>
		/// Position the popup such that the middle of the popup is vertically aligned with the center of the anchor edge.
		/// Using this alignment will cause the popup to grow equally in both directions.
		/// </summary>
		Center,
		/// <summary>
		/// Position the popup such that the bottom of the popup is aligned with the bottom of the anchor edge
		/// and grows upward from the bottom.
		/// </summary>
		Bottom,
		/// <summary>
		/// Stretch the popup so that both the top and bottom of the popup are aligned with the corresponding
		/// edges of the move-relative element.
		/// </summary>
		Stretch
	}
}
