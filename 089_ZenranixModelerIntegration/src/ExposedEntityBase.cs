/*
 * An abstract model element exposes one domain entity, identified by an undo-aware
 * EntityIdentifier that rejects null. Its children are exposed attributes and associations. They
 * are built lazily: the first read of CachedChildren, while Children is still empty, calls
 * CreateChildren. CreateChildren asks ExposedEntityFactory to resolve the entity and swaps the
 * result into Children inside JustDo. Warnings and consistency are folded over the member itself
 * and every exposed child. Path lookup descends only into subtrees whose path is a prefix of the
 * target.
 */
using Eto.Threading;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.JsonSchema;
using Zenranix.Modeler.Integration.Rest;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Integration {
	[ModelClass("MessageDefinitions", "ExposedEntityBase", SdkName = "MessageDefinitions$ExposedEntityBase")]
	public abstract class ExposedEntityBase : ExposedMember, IHasUsages {
		#region members
		/// <summary>
		/// Guards CreateChildren so that setting the flag, running the factory and replacing the
		/// list happen as one step per instance.
		/// </summary>
		private readonly object createChildrenLock = new object();
		private readonly UndoAware<EntityIdentifier> _entityId;
		/// <summary>
		/// Once set, CachedChildren never triggers another build, even when the factory returned
		/// nothing and Children stays empty.
		/// </summary>
		private bool childrenCreated;
		#endregion

		#region abstract defaults
		public override string DefaultExternalName {
			get {
				// Example: with ExternalItemName empty and an entity named Order, the name is
				// Order, and when IsMany is true it is then passed through StringUtil.Pluralize.
				var name = string.IsNullOrEmpty(ExternalItemName) ? EntityId.Name : ExternalItemName;
				if (IsMany)
					name = StringUtil.Pluralize(name);
				return name;
			}
		}
		public override string DefaultExternalItemName => EntityId.Name;
		public override string DefaultOriginalName => EntityId.Name;
		public override JSchema JSchema(JsonSchemaVersion version) => this.GenerateJSchema(version);
		public override Microsoft.OpenApi.Models.OpenApiSchema OpenApiSchema => OpenApiSchemaBuilder.EntitySchema(this);
		public IEntity Entity => EntityId.Resolve(this);
		#endregion

		#region overides
		public override bool CollectWarnings(IList<ProblemDescription> messages = null) {
			var result = base.CollectWarnings(messages);
			// The non-short-circuit & makes every child run and add its messages even after an
			// earlier one has failed.
			result &= this.Children.
				OfType<ExposedMember>().
				Aggregate(true, (current, element) => current & element.CollectWarnings(messages));
			// An entity-level member is not an attribute, so any Example value on it is reported
			// and fails the check.
			if (!string.IsNullOrEmpty(Example)) {
				messages?.Add(ProblemDescriptions.CE6558__IS_NOT_AN_ATTRIBUTE_SO_SHOULD_NOT_HAVE_EXAMPLE_VALUE(OriginalName));
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Uses the same non-short-circuit accumulation as CollectWarnings, so all child problems
		/// are collected.
		/// </summary>
		protected bool AreChildrenConsistent(IList<ProblemDescription> messages) {
			bool result = true;
			foreach (var element in Children.OfType<ExposedMember>()) {
				result &= element.IsConsistent(messages);
			}
			return result;
		}

		/// <summary>
		/// For JSON content the path is a single "(Object)" name step; every other content type
		/// uses the model Path.
		/// </summary>
		public override IElementPath GetPath(ContentType contentType) => contentType switch
		{
			ContentType.Json => new ElementPath().AddNameStep("(Object)"),
			_ => Path,
		};
		public override IList<IElement> CachedChildren {
			get {
				// The build happens only when no build was done and the list is empty, so children
				// that are already present are left as they are.
				if (!childrenCreated && Children.Count == 0)
					CreateChildren();
				return Children;
			}
		}

		/// <summary>
		/// Method which find the element based on it's path.
		/// </summary>
		/// <param name="path"></param>
		/// <returns>Null or the found element.</returns>
		public override ExposedMember FindExposedMember(IElementPath path) {
			// An exact match returns this node; if the target does not start with this path, the
			// search stops at once without visiting any children.
			if (this.Path.Equals(path))
				return this;

			if (!path.StartsWith(this.Path))
				return null;

			foreach (var exposedMember in Children.OfType<ExposedMember>()) {
				var found = exposedMember.FindExposedMember(path);
				if (found != null)
					return found;
			}
			return null;
		}

		private void CreateChildren() {
			IEnumerable<ExposedMember> children;
			lock (createChildrenLock) {
				// The flag is set before the factory runs, so a build is attempted at most once
				// per instance.
				childrenCreated = true;
#pragma warning disable RMEC007 // Storage model Element.Children is not refreshed after model changes
				children = ExposedEntityFactory.CreateChildren(this);
#pragma warning restore RMEC007 // Storage model Element.Children is not refreshed after model changes
				// Existing children are cleared and replaced wholesale inside JustDo.
				this.JustDo(() => {
					Children.Clear();
					Children.AddRange(children);
				});
			}
		}

		protected void RefreshChildren() {
			// ToList takes a snapshot, because the loop removes items from Children while it
			// iterates.
			foreach (var children in Children.OfType<ExposedMember>().ToList()) {
				if (children.ReferenceExists && children.BelongsToContainer)
					children.Refresh();
				else
					_ = Children.Remove(children);
			}
		}
		#endregion
		protected ExposedEntityBase(IDocumentObject container, [NotNull] EntityIdentifier entityId)
			: base(container) {
			if (entityId == null)
				throw new ArgumentNullException(nameof(entityId));
			this._entityId = new UndoAware<EntityIdentifier>(this, entityId, false);
		}

		[ModelProperty("Entity", RetentionType.Required, SdkName = "entity")]
		public EntityIdentifier EntityId {
			get => this._entityId.Value;

			set {
				if (value == null)
					throw new ArgumentNullException(nameof(value));
				this._entityId.Value = value;
			}
		}
		/// <summary>
		/// Reports the entity identifier as a usage under the property name "Entity".
		/// </summary>
		public virtual void CollectUsages(AddUsageCallback addUsage) => addUsage(this, EntityId, "Entity");
	}

	public static class ExposedEntityFactory {
		/// <summary>
		/// When the entity does not resolve, the result is empty; otherwise all attributes come
		/// first, in order, followed by all associations, each wrapped with entityBase as
		/// container.
		/// </summary>
		public static IEnumerable<ExposedMember> CreateChildren(ExposedEntityBase entityBase)
			=> entityBase.Entity is not { } entity
				? Enumerable.Empty<ExposedMember>()
				: entity.GetAttributes(true, true, true).Select(attr => (ExposedMember)new ExposedAttribute(entityBase, attr))
					.Concat(entity.GetAssociations(true, AssociationDirection.Both, AllowedAssociationType.All, false, false)
						.Select(association => new ExposedAssociation(entityBase, association))
					);
	}
}
