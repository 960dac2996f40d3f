using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Util;

namespace Zenranix.Modeler.WebUI.Pages {
	/// <summary>
	/// Helper methods for <see cref="ISourceVariableContainer"/>.
	/// </summary>
	public static class SourceVariableContainerExtensions {
		/// <summary>
		/// Ensures that the <see cref="ISourceVariableContainer.SourceVariableStorage"/> is always set to a variable that is not a default one.
		/// </summary>
		/// <param name="container">This container.</param>
		public static void UpdateVariableStorage(this ISourceVariableContainer container) {
			// Storage holds the explicit choice and never a default variable; SourceVariable is
			// only read when storage is empty.
			PageVariable currentStorage = container.SourceVariableStorage;
			PageVariable currentRaw = container.SourceVariable;

			if (currentStorage != null) {
				// Postprocess first so that IsDefault and IsValid below reflect the current model.
				currentStorage.Postprocess();
				if (currentStorage.IsDefault) { // Shouldn't happen under normal circumstances
					container.SourceVariableStorage = null;
					return;
				}
				// Page- and snippet-sourced variables are matched again even when valid. Other
				// valid storage is kept as it is.
				if (!currentStorage.IsValid || currentStorage.Source == PageVariableSource.Page || currentStorage.Source == PageVariableSource.Snippet) {
					PageVariable[] availableVariables = PageVariable.GetAvailableFor(container).ToArray();
					// Check if currentStorage is variable that someone deleted. Typical scenario is a widget that gets duplicated.
					// We try to find another kind of variable that takes the place of currentStorage, and use it as sourceVariable.
					PageVariable replacement =
						// widgets
						availableVariables.FirstOrDefault(p => IsSameWidget(p, currentStorage)) ??
						// page parameters and snippet parameters
						availableVariables.FirstOrDefault(p => IsSameFormParameter(p, currentStorage)) ??
						// path-based match of any kind
						container.SelectedPath?.Apply(p => FindUnambiguousAlternative(p, availableVariables));
					// When nothing matches, the stale storage stays in place so
					// CheckSourceVariable can still report it.
					if (replacement != null) {
						// A default replacement clears storage instead of being stored, which
						// keeps the no-default rule.
						container.SourceVariableStorage = replacement.IsDefault ? null : replacement;
					}
				}
				// With storage set, the raw variable is never consulted.
				return;
			} else if (currentRaw != null) {
				currentRaw.Postprocess();
				if (currentRaw.IsValid) {
					// A valid raw variable is copied into storage unless it is the default. Either
					// way, nothing further is done.
					if (!currentRaw.IsDefault)
						container.SourceVariableStorage = currentRaw;
					return;
				}
				// currentRaw is no longer valid, but fallback to the default variable may still be allowed
			}

			// Reached only with empty storage and a raw variable that is null or invalid.
			if (container.SelectedPath != null) {
				var availableVariables = PageVariable.GetAvailableFor(container).ToArray();
				if (availableVariables.Length == 0) {
					// This container accepts only default variable, and it was already handled above.
					return;
				}
				// Only the first available entry is tested for being a default that already
				// resolves the path.
				if (availableVariables[0].IsDefault && IsValidPathFrom(container.SelectedPath, availableVariables[0])) {
					// Default variable is already an available option, no action required
					return;
				}
				// Attempt automatic selection
				var autoVariable = FindUnambiguousAlternative(container.SelectedPath, PageVariable.GetAvailableFor(container));
				// Storage is set only when exactly one candidate fits. A default result leaves
				// storage empty.
				if (autoVariable != null && !autoVariable.IsDefault) {
					container.SourceVariableStorage = autoVariable;
				}
			}
		}

		/// <summary>
		/// A null WidgetId never matches, so two variables without widgets are not treated as the
		/// same widget.
		/// </summary>
		private static bool IsSameWidget(PageVariable a, PageVariable b) {
			return a.WidgetId != null && a.WidgetId == b.WidgetId;
		}

		private static bool IsSameFormParameter(PageVariable a, PageVariable b) {
			// && binds tighter than ||, so a match on either the page parameter id pair or the
			// snippet parameter id pair is enough.
			return a.PageParameterId != null && a.PageParameterId == b.PageParameterId
				|| a.SnippetParameterId != null && a.SnippetParameterId == b.SnippetParameterId;
		}

		/// <summary>
		/// Tries to find a <see cref="PageVariable"/> that matches the specified path.
		/// </summary>
		/// <param name="path">A path, typically a <see cref="EntityPath"/> or <see cref="AttributePath"/>.</param>
		/// <param name="availableVariables">A list of available variables.</param>
		/// <returns>
		/// A page variable to use as source, which the specified path can use. Returns null if no best candidate was found.
		/// If the path is an attribute, then the candidate needs to contain that attribute. If the path is an entity path,
		/// then the candidate needs to match that entity path either directly or through an inheritance. If such multiple
		/// valid candidates exist, then null is returned, as result is ambiguous.
		/// </returns>
		private static PageVariable FindUnambiguousAlternative([NotNull] IPath path, IEnumerable<PageVariable> availableVariables) {
			// Every variable that can resolve the path counts as a candidate, including the
			// default one.
			return availableVariables
				.Where(p => IsValidPathFrom(path, p))
				.SingleOrDefaultSafe(null);
		}

		/// <summary>
		/// Identifies whether the specified path can be resolved if the specified <see cref="PageVariable"/> is used as source variable.
		/// </summary>
		/// <param name="path">A path.</param>
		/// <param name="variable">A page variable to use as source.</param>
		/// <returns>True if the path can be resolved from the variable.</returns>
		private static bool IsValidPathFrom([NotNull] IPath path, PageVariable variable) {
			// Null for non-attribute, non-entity paths, or for an attribute path without an entity
			// path. The attribute is then looked up on the root entity.
			var entityPath = (path as AttributePath)?.EntityPath ?? (path as EntityPath);
			// A variable whose type has no entity can never be a source.
			IEntity rootEntity = variable.Type.EntityId?.Resolve(variable), endpointEntity;
			if (rootEntity == null) {
				return false;
			}
			if (entityPath is RootEntityPath rootEntityPath) {
				// A root path resolves its endpoint by its own id, not from rootEntity.
				endpointEntity = rootEntityPath.EndPointId.Resolve(variable);
			} else if (entityPath is StepsEntityPath stepsEntityPath) {
				endpointEntity = ResolveEndpointEntity(stepsEntityPath, rootEntity);
			} else {
				endpointEntity = null;
			}
			// A path that names an entity that cannot be reached rejects the variable.
			if (entityPath != null && endpointEntity == null) {
				return false;
			}
			// Entity paths only need to reach their entity. The attribute check applies to
			// attribute paths alone.
			if (path is EntityPath) {
				return true;
			}
			AttributeIdentifier attribute = ((AttributePath)path).AttributeId;
			return (endpointEntity ?? rootEntity).GetAttributes().Any(a => a.Identifier == attribute);
		}

		private static IEntity ResolveEndpointEntity(StepsEntityPath entityPath, IEntity rootEntity) {
			// Each step follows its association either way, as the entity path check does. Once a
			// step gives null, the rest stay null, so a broken chain yields null.
			return entityPath.Steps.Aggregate(rootEntity,
				(entity, step) => entity == null ? null : step.Resolve(entity, entity, AssociationDirection.Both, true).Value);
		}

		/// <summary>
		/// Changes the <see cref="ISourceVariableContainer.SourceVariable"/>.
		/// </summary>
		/// <param name="container">This container.</param>
		/// <param name="value">The new value.</param>
		/// <param name="internalSet">A delegate that represents an internal backing field setter.</param>
		/// <exception cref="InvalidOperationException">If the specified variable is invalid.</exception>
		public static void SetSourceVariable(this ISourceVariableContainer container, [CanBeNull] PageVariable value, Action<PageVariable> internalSet) {
			// Null is always accepted and clears the choice.
			if (value != null && !container.CanUseVariable(value)) {
				// Uses the container's own name or that of the nearest named ancestor, and an
				// empty name if neither exists.
				string containerName = (container as INamedObject ?? container.FindContaining<INamedObject>())?.Name ?? "";
				throw new InvalidOperationException($"Container '{containerName}' cannot accept unsuitable source variable: {value}");
			}
			// Both values are captured before the change so that undo restores the exact pair,
			// even when storage differed from the raw value.
			var currentValue = container.SourceVariable;
			var currentStorageValue = container.SourceVariableStorage;
			internalSet(value);
			// Storage mirrors the value only when it is non-default. A default or null value
			// clears storage.
			container.SourceVariableStorage = value?.IsDefault == false ? value : null;
			// Redo repeats the same two assignments, and undo puts back the captured pair.
			container.GetUndoManager().AddAction(() => {
				internalSet(value);
				container.SourceVariableStorage = value?.IsDefault == false ? value : null;
			}, () => {
				internalSet(currentValue);
				container.SourceVariableStorage = currentStorageValue;
			});
		}

		/// <summary>
		/// Gets the source variable. Unlike <see cref="ISourceVariableContainer.SourceVariable"/>, this property takes into account
		/// whether the container is empty or not. For example, when the container is empty, and there's at least one choice of variables,
		/// then the first variable is assumed to be the expression's source. Or in the event of ambiguity, <c>null</c> is returned.
		/// </summary>
		/// <param name="container">This container.</param>
		/// <returns>
		/// The container source variable, or <c>null</c> to indicate ambiguity.
		/// If container's path type is not relevant, then a resolved default variable is returned (if it's valid).
		/// </returns>
		public static PageVariable DeriveSourceVariable(this ISourceVariableContainer container) {
			PageVariable backingField = container.SourceVariableStorage;
			// An explicit storage choice always wins over a derived one.
			if (backingField != null) {
				return backingField;
			}
			// && binds tighter than ||. Null when the container holds no variable, or when it
			// needs a path and none is selected.
			if (!container.ContainsPageVariable || container.RequiresPath && container.SelectedPath == null) {
				return null;
			}
			// Null when no default variable is available.
			return PageVariable.GetAvailableFor(container).FirstOrDefault(v => v.IsDefault);
		}

		/// <summary>
		/// Checks whether the source variable inside the container is valid.
		/// </summary>
		/// <param name="container">This container.</param>
		/// <param name="addError">A callback that receives the problems found.</param>
		/// <returns>True if the source variable is valid.</returns>
		public static bool CheckSourceVariable(this ISourceVariableContainer container, Action<ProblemDescription> addError) {
			PageVariable currentStorage = container.SourceVariableStorage;
			PageVariable currentRaw = container.SourceVariable;
			if (currentStorage != null) {
				// Valid storage raises no error here and falls through to the raw check.
				if (!currentStorage.IsValid) {
					// A widget that still exists is reported as misplaced. One that no longer
					// resolves is reported as missing.
					if (currentStorage.WidgetId != null) {
						var widget = currentStorage.WidgetId.Resolve();
						var problem = widget != null
							? ProblemDescriptions.CE7001__WIDGET_SHOULD_BE_PLACED_INSIDE(Description.TypeAndName(widget))
							: ProblemDescriptions.CE7008__WIDGET_DOES_NOT_EXIST(currentStorage.WidgetId.Name);
						addError(problem);
						return false;
					}
					// Parameter and local variable errors apply only when the document kind
					// matches and the id no longer resolves. Otherwise the generic error below is
					// used.
					if (currentStorage.PageParameterId is LocalIdentifier<PageParameter> pageParameterId && container.GetDocument() is Forms.Documents.Pages.Page && pageParameterId.Resolve() == null) {
						addError(ProblemDescriptions.CE1152__MISSING_PAGE_PARAMETER(pageParameterId.Name));
						return false;
					}
					if (currentStorage.SnippetParameterId is LocalIdentifier<SnippetParameter> snippetParameterId && container.GetDocument() is Forms.Documents.Snippets.Snippet && snippetParameterId.Resolve() == null) {
						addError(ProblemDescriptions.CE1153__MISSING_SNIPPET_PARAMETER(snippetParameterId.Name));
						return false;
					}
					if (currentStorage.LocalVariableId is LocalIdentifier<LocalVariable> localVariableId && container.GetDocument() is IHasLocalVariables && localVariableId.Resolve() == null) {
						addError(ProblemDescriptions.CE1151__MISSING_LOCALVARIABLE(localVariableId.Name));
						return false;
					}

					AddMissingSourceVariableError(container, addError);
					return false;
				}
			}
			// Also reached with valid storage. At most one problem is reported per call.
			if (currentRaw == null && container.ContainsPageVariable && container.DeriveSourceVariable() == null) {
				AddMissingSourceVariableError(container, addError);
				return false;
			}
			return true;
		}

		private static void AddMissingSourceVariableError(ISourceVariableContainer container, Action<ProblemDescription> addError) {
			var path = container.SelectedPath;
			switch (path) {
				// AttributePath is tested before EntityPath. Any other non-null path kind reports
				// nothing.
				case AttributePath attributePath:
					addError(ProblemDescriptions.CE7006__NO_SOURCE_VARIABLE_HAS_BEEN_SELECTED_FOR_ATTRIBUTE(attributePath.GetDescription()));
					break;
				case EntityPath entityPath:
					addError(ProblemDescriptions.CE7007__NO_SOURCE_VARIABLE_HAS_BEEN_SELECTED_FOR_ENTITY_PATH(entityPath.GetDescription()));
					break;
				case null:
					addError(ProblemDescriptions.CE7005__NO_SOURCE_VARIABLE_HAS_BEEN_SELECTED);
					break;
			}
		}
	}
}
