/*
 * Extension methods for page elements and documents. The entity a widget works in is found through
 * the first containing entity context whose SkipContext is false, returned as a nullable value or
 * as a Result that carries an error message. The platform (web, native or all) of an object is
 * worked out from the document that holds it. The remaining helpers visit widgets, collect the
 * enumerations used by local variables, report attribute path errors as problems and switch native
 * accessibility settings on or off.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Documents.BuildingBlocks;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Projects;
#endregion
namespace Zenranix.Modeler.WebUI.Forms.Common
{
	public static partial class FormsExtensions
	{
		/// <summary>
		/// Unlike FindEnclosingEntity, the widget itself counts when it is an entity context that
		/// does not skip itself; the result is null when no context is found or the context has no
		/// entity.
		/// </summary>
		public static IEntity? FindEnclosingEntityIncludingSelf(this IDocumentObject widget)
		{
			IEntityContext? entityContext = widget.FindEntityContextIncludingSelf();
			return entityContext == null ? null : entityContext.GetEntity();
		}
		
		
		/// <summary>
		/// Returns the Value of CheckEnclosingEntity without checking success, so the failure
		/// message is discarded.
		/// </summary>
		public static IEntity? FindEnclosingEntity(this IDocumentObject widget)
		{
			return widget.CheckEnclosingEntity().Value;
		}

		/// <summary>
		/// The enclosing entity; when there is none, null, with the reason in reason.
		/// </summary>
		public static IEntity? FindEnclosingEntity(this IDocumentObject widget, ref string reason)
		{
			var result = widget.CheckEnclosingEntity();
			// reason is only written on failure, so on success the caller's earlier value stays as
			// it was.
			if (!result.Successful)
				reason = result.ErrorMessage;
			return result.Successful ? result.Value : null;
		}
		/// <summary>
		/// The entity of the context the element stands in (the nearest enclosing entity context);
		/// null when there is none or it has no entity.
		/// </summary>
		public static IEntity? GetContextEntity(this IDocumentObject element)
		{
			return element.FindEnclosingEntity();
		}
		/// <summary>
		/// Fails in two ways: with the shared no-entity-context message when no context is found,
		/// or with a message naming the found context's type when that context has no entity.
		/// </summary>
		public static Result<IEntity?> CheckEnclosingEntity(this IDocumentObject widget)
		{
			var entityContextResult = widget.CheckEnclosingEntityContext();
			return entityContextResult.Then<IEntity?>(entityContext =>
			{
				var entity = entityContext.GetEntity();
				return Result
					.Conditional<IEntity?>(entity != null, entity, "The containing " + Description.Type(entityContext) +
						" is not connected to a (valid) entity.");
			});
		}
		/// <summary>
		/// Failure uses the shared NO_ENTITY_CONTEXT_ERROR_MESSAGE constant, which CheckAttribute
		/// compares against to decide whether the problem is placed on the path.
		/// </summary>
		private static Result<IEntityContext> CheckEnclosingEntityContext(this IDocumentObject widget)
		{
			IEntityContext? entityContext = widget.FindEntityContext();
			if (entityContext == null)
			{
				return Result.Failure<IEntityContext>(
					AttributePathConfigUtil.NO_ENTITY_CONTEXT_ERROR_MESSAGE);
			}
			return Result.Success<IEntityContext>(entityContext);
		}
		/// <summary>
		/// A widget that is itself a context but has SkipContext set is treated like a non-context,
		/// and the search moves on to its containers.
		/// </summary>
		public static IEntityContext? FindEntityContextIncludingSelf(this IDocumentObject widget)
		{
			var entityContext = widget as IEntityContext;
			if ((entityContext == null) || entityContext.SkipContext)
			{
				return widget.FindEntityContext();
			}
			return entityContext;
		}
		/// <summary>
		/// Contexts flagged SkipContext are passed over, so with containing contexts [A (skip), B]
		/// the result is B.
		/// </summary>
		public static IEntityContext? FindEntityContext(this IDocumentObject widget)
		{
			return widget.FindAllContaining<IEntityContext>().FirstOrDefault(entityContext => !entityContext.SkipContext);
		}
		/// <summary>
		/// Runs the action for every Widget stored anywhere in the form.
		/// </summary>
		public static void ForEachWidgetDo(this FormBase form, Action<Widgets.Widget> action)
		{
			foreach (var widget in form.GetAllStorageObjects<Widgets.Widget>())
			{
				action(widget);
			}
		}
		/// <summary>
		/// Runs the action for the widget and for every widget nested in it.
		/// </summary>
		public static void ForEachWidgetDo(this Widgets.Widget widget, Action<Widgets.Widget> action)
		{
			action(widget);
			// The widget is filtered out so the first call is its only visit; ToList takes a
			// snapshot before any action runs.
			foreach (var nested in widget.GetAllStorageObjects<Widgets.Widget>().Where(w => w != widget).ToList())
			{
				action(nested);
			}
		}
		public static bool InsideWebDocument(this IDocumentObject documentObject)
		{
			return documentObject.GetPlatform() == Zenranix.ModelSDK.Client.SupportedPlatform.Web;
		}
		public static bool InsideNativeDocument(this IDocumentObject documentObject)
		{
			return documentObject.GetPlatform() == Zenranix.ModelSDK.Client.SupportedPlatform.Native;
		}
		/// <summary>
		/// Accepts exactly the document kinds, including no document, that GetPlatform handles, so
		/// checking this first avoids its NotSupportedException.
		/// </summary>
		public static bool CanGetPlatform(this IDocumentObject documentObject)
		{
			switch (documentObject.GetDocument())
			{
				case Page _:
				case Layout _:
				case PageTemplate _:
				case BuildingBlock _:
				case Snippet _:
				case FormBase _:
				case Microflow _:
				case Menus.MenuDocument _:
				case Navigation.NavigationDocument _:
				case Nanoflow _:
				case null:
					return true;
				default:
					return false;
			}
		}
		/// <summary>
		/// Nanoflows count as All once the project has any native navigation profile, an object
		/// with no document counts as All, and unlisted document kinds throw.
		/// </summary>
		public static Zenranix.ModelSDK.Client.SupportedPlatform GetPlatform(this IDocumentObject documentObject)
		{
			// Pages and page templates follow their layout and fall back to Web when no layout is
			// set.
			return documentObject.GetDocument() switch
			{
				Page page => page.LayoutCall.Layout?.GetPlatform() ?? Zenranix.ModelSDK.Client.SupportedPlatform.Web,
				// The layouts built have no native kind (LayoutType holds web layouts only).
				Layout _ => Zenranix.ModelSDK.Client.SupportedPlatform.Web,
                PageTemplate pageTemplate => pageTemplate.LayoutCall.Layout?.GetPlatform() ?? Zenranix.ModelSDK.Client.SupportedPlatform.Web,
                BuildingBlock buildingBlock => buildingBlock.Platform == Pages.SnippetType.Native
					? Zenranix.ModelSDK.Client.SupportedPlatform.Native : Zenranix.ModelSDK.Client.SupportedPlatform.Web,
                Snippet snippet => snippet.Type == Pages.SnippetType.Native
					? Zenranix.ModelSDK.Client.SupportedPlatform.Native
					: Zenranix.ModelSDK.Client.SupportedPlatform.Web,
                FormBase _ or Microflow _ or Menus.MenuDocument _ => Zenranix.ModelSDK.Client.SupportedPlatform.Web,
                Navigation.NavigationDocument => documentObject is Native.Navigation.NativeNavigationProfile
                                                 || documentObject.FindContaining<Native.Navigation.NativeNavigationProfile>() !=
                                                 null
                    ? Zenranix.ModelSDK.Client.SupportedPlatform.Native
                    : Zenranix.ModelSDK.Client.SupportedPlatform.Web,
                Nanoflow nanoflow => nanoflow.GetProject().GetNavigation().NativeProfiles.Any() ? Zenranix.ModelSDK.Client.SupportedPlatform.All :
                    Zenranix.ModelSDK.Client.SupportedPlatform.Web,
                null => Zenranix.ModelSDK.Client.SupportedPlatform.All,
				_ => throw new NotSupportedException("The document object doesn't support platforms"),
			};
		}
		/// <summary>
		/// Only pages, layouts, page templates, building blocks and snippets qualify, and only when
		/// not native, so a page whose layout resolves to native is excluded.
		/// </summary>
		public static bool IsSupportedInDesignMode(this IDocument document)
		{
			bool documentTypeIsSupported = document is Page or Layout or PageTemplate or BuildingBlock or Snippet;
			return documentTypeIsSupported && document.GetPlatform() != Zenranix.ModelSDK.Client.SupportedPlatform.Native;
		}

		/// <summary>
		/// Resolves the enumerations that type the local variables of the form's own holders and of
		/// the snippets it calls. Distinct works on variables, not on enumerations, so an
		/// enumeration used by two variables, or by both parts, appears more than once.
		/// </summary>
		public static IEnumerable<IEnumeration> GetLocalVariableDependencies(this FormBase? formBase)
		{
			var localVariableDependencies =
				formBase
					?.GetAllStorageObjects<Pages.IHasLocalVariables>()
					.SelectMany(hlv => hlv.Variables)
					.Where(v => v.Type.IsEnumeration)
					.Distinct()
					.Select(v => v.Type.EnumerationId.Resolve(formBase));

			var snippetLocalVariableDependencies =
				formBase
					?.GetAllStorageObjects<SnippetCall>()
					.Select(sc => sc.Snippet)
					.OfType<Pages.IHasLocalVariables>()
					.SelectMany(hlv => hlv.Variables)
					.Where(s => s.Type.IsEnumeration)
					.Distinct()
					.Select(v => v.Type.EnumerationId.Resolve(formBase));

			// For a null form both null-conditional queries are null and are replaced by empty
			// arrays, giving an empty sequence.
			return (localVariableDependencies ?? Array.Empty<IEnumeration>()).Concat(snippetLocalVariableDependencies ?? Array.Empty<IEnumeration>());
		}
	}
	public static class IHaveAttributePathExtensions
	{
		/// <summary>
		/// Returns false and adds a CE2421 error at the container's attribute-path property when
		/// the path fails the config check against the source entity.
		/// </summary>
		public static bool CheckAttribute(this IHaveAttributePath container, IAttributePathConfig config, IProblems problems)
		{
			var result = AttributePathConfigUtil.CheckAttribute(
				config, container, container.AttributePath, container.GetSourceEntity());
			if (result.Failed)
			{
				var problem = problems.AddError(ProblemDescriptions.CE2421__ATTRIBUTE_PATH_ERROR(result.ErrorMessage))
					.AtProperty(container, container.AttributePathDescription);
				// A path cannot be resolved without an entity context, so in that case the problem
				// is not also placed at the resolved path.
				if (result.ErrorMessage != AttributePathConfigUtil.NO_ENTITY_CONTEXT_ERROR_MESSAGE)
				{
					problem.At(container.AttributePath.Resolve(container));
				}
				return false;
			}
			return true;
		}
	}
	public static class NativeAccessibleExtensions
	{
		/// <summary>
		/// Native accessibility is on exactly when a settings object is present.
		/// </summary>
		public static bool GetIsNativeAccessible(this INativeAccessible nativeAccessible) => nativeAccessible.NativeAccessibilitySettings != null;
		public static void SetIsNativeAccessible(this INativeAccessible nativeAccessible, bool accessible)
		{
			// Settings change only when the state differs, so enabling twice keeps the existing
			// settings object.
			if (accessible != nativeAccessible.GetIsNativeAccessible())
			{
				nativeAccessible.NativeAccessibilitySettings = accessible ? new Pages.AccessibilitySettings(nativeAccessible) : null;
			}
		}
		/// <summary>
		/// Outside native documents the settings are left unchanged.
		/// </summary>
		public static void SetDefaultNativeAccessibility(this INativeAccessible nativeAccessible)
		{
			if (nativeAccessible.InsideNativeDocument())
				nativeAccessible.SetIsNativeAccessible(nativeAccessible.DefaultAccessibility);
		}
	}
}
