/*
 * A page parameter made of a name and a data type, where only object kinds are accepted. Setting
 * Type swaps the stored type and then tells the owning page that a parameter changed. Check
 * reports a bad name, an unknown type or an incompatible kind. PageParameterIdentifier addresses a
 * parameter by its page's identifier plus its name, and resolves it among that page's Parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Util;
using Page = Zenranix.Modeler.WebUI.Forms.Documents.Pages.Page;

namespace Zenranix.Modeler.WebUI.Pages {
	[SelectableElement]
	[ModelClass("Forms", "PageParameter", SdkName = "Pages$PageParameter")]
	public sealed class PageParameter : DocumentObject<Page>, IFormParameter, ICallableDocumentParameter, INamedElement, INamedDocumentObject, IIdentifiable, ICheckable {
		/// <summary>
		/// Check uses the strict rules when it validates Name.
		/// </summary>
		private static readonly NameConfig nameConfig = NameConfig.Strict;

		public const string DEFAULT_NAME = "";

		private readonly UndoAware<string> _name;
		private readonly UndoAware<DataTypeStorage> _parameterType;

		/// <summary>
		/// Check widens this single kind through DataType.GetCompatibleKinds before comparing it
		/// with the parameter's kind.
		/// </summary>
		public IEnumerable<DataTypeKind> GetAllowedParameterTypes() {
			yield return DataTypeKind.Object;
		}

		IFormsElementContainer IFormsElement.Container {
			get { return Container; }
			// The cast throws InvalidCastException when a non-null value is not a Page.
			set { Container = (Page) value; }
		}

		/// <summary>
		/// The prefix comes from the type description, with hyphens turned into spaces and the
		/// result camel-cased.
		/// </summary>
		string INamedElement.GetNamePrefix() => Description.Type(this).Replace("-", " ").CamelCase();

		public PageParameter(Page container) : base(container) {
			_name = new UndoAware<string>(this, DEFAULT_NAME);
			_parameterType = new UndoAware<DataTypeStorage>(this, new UnknownType(this));
		}

		[ModelProperty("Name", RetentionType.Logical, SdkName = "name", IsPublic = true)]
		public string Name {
			get {
				return _name.Value;
			}
			set {
				_name.Value = value;
			}
		}

		[ModelProperty("ParameterType", RetentionType.Storage, SdkName = "parameterType", IsPublic = true)]
		private DataTypeStorage ParameterTypeStorage {
			get {
				return _parameterType.Value;
			}
			set {
				if (value == null) throw new ArgumentNullException(nameof(value));
				_parameterType.Value = value;
				value.Container = this;
			}
		}

		public DataType Type {
			get {
				return ParameterTypeStorage.ToDataType();
			}
			set {
				ParameterTypeStorage = DataTypeStorageUtil.FromDataType(ParameterTypeStorage, value);
				// Only this setter notifies the page, because setting ParameterTypeStorage
				// directly skips OnParameterChanged.
				Container.OnParameterChanged();
			}
		}

		public bool IsRequired => true;

		public void Check(IProblems problems) {
			ProblemsUtil.CheckName(problems, nameConfig, this, Name);
			// An unknown type is reported on its own, so the kind check below runs only for a
			// known type.
			if (Type.IsUnknown) {
				problems.AddError(ProblemDescriptions.CE0170__UNSPECIFIED_DATA_TYPE).At(this);
			} else if (!GetAllowedParameterTypes().SelectMany(DataType.GetCompatibleKinds).Contains(Type.Kind)) {
				problems.AddError(ProblemDescriptions.CE0046__INVALID_DATA_TYPE(Type.ToString())).At(this);
			}
		}

		/// <summary>
		/// A new identifier is built from the page identifier and the current Name on every read,
		/// so a rename changes it.
		/// </summary>
		public Identifier Identifier => new PageParameterIdentifier(Container.Identifier, Name);

		ICallableForm IFormParameter.Form => Container;
	}

	public class PageParameterIdentifier : IdentifierWithParent<PageParameterIdentifier, PageParameter, Page> {
		public PageParameterIdentifier(PageIdentifier pageIdentifier, string parameterName) : base(pageIdentifier, parameterName) {
		}

		protected override IEnumerable<PageParameter> GetObjectsInSameScope(Page parent) {
			return parent.Parameters;
		}

		[FromStorage]
		public static new PageParameterIdentifier FromString(string text) {
			// The array lists the ancestor identifier types in order, module first and then page.
			return FromString<PageParameterIdentifier>(text, new[] {typeof(ModuleIdentifier), typeof(PageIdentifier)});
		}
	}
}
