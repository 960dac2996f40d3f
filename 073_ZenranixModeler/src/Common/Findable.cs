/*
 * Builds and runs usage searches whose results are shown as rows with extra columns. UsageFinder
 * takes the first available provider from SearchProviderFactory, which orders them by Order, and
 * gives it one of three private IFindResultsProvider classes. Each of these fills a FindResultSet
 * whose column headers are set first. Its FindResult rows carry a module, a document and an
 * element, plus one value per extra column. FindUsagesProvider also allows recursive searches: it
 * starts a new usage search from the identifiable behind a result's element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Buildable.Core;
using Zenranix.Common;
using Zenranix.Modeler.Api;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Metadata;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

#nullable enable
namespace Zenranix.Modeler.Common
{
	public class FindResult
	{
		/// <summary>
		/// Extra column values in order, appended by WithText and WithNumber, so the call order
		/// must match the result set's column order.
		/// </summary>
		private readonly List<object> columnValues;

		public FindResult(IDocument document, [CanBeNull] IDocumentObject? element, params string[] texts)
			: this(document.GetModule(), document, element, texts)
		{
		}

		public FindResult([CanBeNull] IModule? module, params string[] texts)
			: this(module, null, null, texts)
		{
		}

		public FindResult(IDocument document)
			: this(document.GetModule(), document, null)
		{
		}

		/// <summary>
		/// Every public constructor chains here; the row stores the element's selectable element
		/// rather than the element itself.
		/// </summary>
		private FindResult([CanBeNull] IModule? module, [CanBeNull] IDocument? document, [CanBeNull] IDocumentObject? element, params string[] texts)
		{
			this.Module = module;
			this.Document = document;
			this.Element = element != null ? element.GetSelectableElement() : null;
			// The initial texts become the first column values, and later With calls append after
			// them.
			this.columnValues = texts.ToList<object>();
		}

		[CanBeNull]
		public IModule? Module { get; }

		[CanBeNull]
		public IDocument? Document { get; }

		[CanBeNull]
		public IDocumentObject? Element { get; }

		public IReadOnlyList<object> ColumnValues => this.columnValues.ReadOnly<object>();

		/// <summary>
		/// Changes and returns the same instance, so calls can chain directly after
		/// FindResultSet.Add.
		/// </summary>
		public FindResult WithText(string text)
		{
			this.columnValues.Add(text);
			return this;
		}

		public FindResult WithNumber(int number)
		{
			this.columnValues.Add(number);
			return this;
		}
	}

	public partial class FindResultSet
	{
		private readonly List<AdditionalColumn> columns;

		/// <summary>
		/// Converts each localizable name to an AdditionalColumn and passes the array to the
		/// constructor that takes columns.
		/// </summary>
		public FindResultSet(LocalizableString[] columnNames)
			: this(columnNames.Select(n => (AdditionalColumn) n).ToArray()) { }

		/// <summary>
		/// The Add overloads append to this list, while FindExternalUsagesProvider replaces it with
		/// a list it builds itself.
		/// </summary>
		public List<FindResult> Results { get; set; }
		public ReadOnlyList<AdditionalColumn> Columns => this.columns.ReadOnly<AdditionalColumn>();


		public void Add(FindResult findResult)
		{
			this.Results.Add(findResult);
		}

		/// <summary>
		/// Each Add overload creates a row, appends it and returns it, so column values can be
		/// chained onto it.
		/// </summary>
		public FindResult Add(IDocument document, IDocumentObject element)
		{
			var result = new FindResult(document, element);
			this.Results.Add(result);
			return result;
		}

		public FindResult Add(IModule module)
		{
			var result = new FindResult(module);
			this.Results.Add(result);
			return result;
		}

		public FindResult Add(IDocument document)
		{
			var result = new FindResult(document);
			this.Results.Add(result);
			return result;
		}
	}

	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class NoTextSearchAttribute : Attribute { }

	public class FindDocumentColumn
	{
		public LocalizableString Name { get; set; }
		public Func<IDocument, string> GetValue { get; set; }
	}

	[Service]
	public class SearchProviderFactory : ISearchProviderFactory
	{
		private readonly List<ISearchProvider> searchProviders;

		public SearchProviderFactory(IEnumerable<ISearchProvider> searchProviders)
		{
			// Sorted once by ascending Order; each provider's Available flag is read again on
			// every access below.
			this.searchProviders = searchProviders.OrderBy(s => s.Order).ToList();
		}

		public ISearchProvider SearchProvider
		{
			// Returns the lowest-ordered provider that is currently available, or null when none
			// is.
			get { return this.searchProviders.FirstOrDefault(s => s.Available); }
		}
	}

	[Service]
	public class UsageFinder : IUsageFinder
	{
		private ISearchProviderFactory searchProviderFactory;
		private IProtectedModuleUsageCollector protectedModuleUsageCollector;
		private IUsagesProvider usagesProvider;

		public UsageFinder(
			ISearchProviderFactory searchProviderFactory,
			IProtectedModuleUsageCollector protectedModuleUsageCollector,
			IUsagesProvider usagesProvider)
		{
			this.searchProviderFactory = searchProviderFactory;
			this.protectedModuleUsageCollector = protectedModuleUsageCollector;
			this.usagesProvider = usagesProvider;
		}

		public void FindExternalUsages(IModule module)
		{
			this.searchProviderFactory.SearchProvider.PerformSearch(new FindExternalUsagesProvider(this.usagesProvider, module));
		}

		public void FindUsages(IIdentifiable identifiable)
		{
			this.searchProviderFactory.SearchProvider.PerformSearch(new FindUsagesProvider(identifiable, this.protectedModuleUsageCollector, this.usagesProvider));
		}

		public void ShowUsages(IEnumerable<Usage> incomingUsagesToShow)
		{
			this.searchProviderFactory.SearchProvider.PerformSearch(new UsagesToFindResultsProvider(incomingUsagesToShow));
		}

		private class FindExternalUsagesProvider : IFindResultsProvider
		{
			private readonly IUsagesProvider usagesProvider;
			private readonly IModule module;

			public FindExternalUsagesProvider(IUsagesProvider usagesProvider, IModule module)
			{
				this.usagesProvider = usagesProvider;
				this.module = module;
			}

			public LocalizableString ShortSearchText => this.module.TypeAndName();
			public LocalizableString SearchText => Localizations.I18n("usage(s) of other user modules by {0}", this.module.TypeAndName(true));

			public FindResultSet GetFindResults()
			{
				// The three headers match the three texts passed for each row below: the origin's
				// type and name, the name of the resolved module and the usage description.
				var resultSet = new FindResultSet(new AdditionalColumn[] {"Element", "Used from Module", "Uses"});
				var usages = this.usagesProvider.GetExternalUsagesOfModule(this.module);
				resultSet.Results = usages.Select(u => new FindResult(u.Document, u.Origin, u.FocusableOrigin.TypeAndName(), GetUsedFromModuleName(u), u.Description)).ToList();
				return resultSet;
			}

			private static string GetUsedFromModuleName(Usage usage)
			{
				// Resolves the usage's identifier in its document: a module is used directly, and
				// a document object gives its module. Any other result, or a missing identifier,
				// yields an empty string.
				return (usage.Identifier?.ResolveUntyped(usage.Document) switch
				{
					IModule module => module,
					IDocumentObject docObject => docObject.GetModule(),
					_ => null
				})?.Name ?? string.Empty;
			}
		}

		private class FindUsagesProvider : IFindResultsRecursivelyProvider
		{
			private readonly IIdentifiable identifiable;
			private readonly IProtectedModuleUsageCollector protectedModuleUsageCollector;
			private IUsagesProvider usagesProvider;

			public FindUsagesProvider(
				IIdentifiable identifiable,
				IProtectedModuleUsageCollector protectedModuleUsageCollector,
				IUsagesProvider usagesProvider)
			{
				this.identifiable = identifiable;
				this.protectedModuleUsageCollector = protectedModuleUsageCollector;
				this.usagesProvider = usagesProvider;
			}

			public LocalizableString ShortSearchText => this.identifiable.TypeAndName();
			public LocalizableString SearchText => Localizations.I18n("usage(s) of {0}", this.identifiable.TypeAndName(true));

			public FindResultSet GetFindResults()
			{
				var project = this.identifiable.GetProject();
				// Anything other than a Module is searched as a document; the same flag goes to
				// both usage sources.
				var isDocument = !(this.identifiable is Projects.Module);
				var resultSet = new FindResultSet(new AdditionalColumn[] {"Element", "Property"});

				// Rows for regular usages show the origin's type and name and the property that
				// holds the reference.
				void AddToFindResultSet(IEnumerable<Usage> references)
				{
					foreach (var usage in references)
					{
						resultSet.Add(usage.Document, usage.Origin).WithText(usage.FocusableOrigin.TypeAndName()).WithText(usage.PropertyName);
					}
				}

				// Usages collected from protected modules are listed by module only, with a dash
				// in both extra columns.
				void AddToFindResultSetProtected(IEnumerable<Usage> references)
				{
					foreach (var usage in references)
					{
						resultSet.Add(usage.Document.GetModule()).WithText("-").WithText("-");
					}
				}
				
				AddToFindResultSet(this.usagesProvider.GetUsagesOf(this.identifiable, project, isDocument, true));
				AddToFindResultSetProtected(this.protectedModuleUsageCollector.CollectUsages(project, this.identifiable, isDocument));
				return resultSet;
			}

			public IFindResultsProvider GetRecursiveProvider(FindResult result)
			{
				// Takes the result's element if it is identifiable, otherwise the nearest
				// containing identifiable. Module-only rows have no element, so they give null and
				// the recursion stops there.
				var identifiable = result.Element is IIdentifiable identifiableResult ? identifiableResult : result.Element?.FindContaining<IIdentifiable>();
				if (identifiable == null) return null;
				// The nested provider reuses the same collector and usage provider.
				return new FindUsagesProvider(identifiable, this.protectedModuleUsageCollector, this.usagesProvider);
			}
		}

		private class UsagesToFindResultsProvider : IFindResultsProvider
		{
			private IEnumerable<Usage> usages;

			public UsagesToFindResultsProvider(IEnumerable<Usage> usages)
			{
				this.usages = usages;
			}

			public LocalizableString ShortSearchText => LocalizableString.Empty;
			public LocalizableString SearchText => LocalizableString.Empty;

			public FindResultSet GetFindResults()
			{
				// Rows are built as in FindUsagesProvider, but from a fixed list given by the
				// caller, and both search texts are empty.
				var resultSet = new FindResultSet(new AdditionalColumn[] {"Element", "Property"});
				foreach (var usage in usages)
				{
					resultSet.Add(usage.Document, usage.Origin).WithText(usage.FocusableOrigin.TypeAndName()).WithText(usage.PropertyName);
				}
				return resultSet;
			}
		}
	}
}
