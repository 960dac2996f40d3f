/*
 * Identifies an object by its name within the scope of a parent object, which is itself referred
 * to by another identifier, so that chains such as a document inside a module can be named.
 * Equality, hashing, change events, copying through MakeIdenticalTo and the list from
 * GetAllIdentifiers each cover both the object's own name and the parent identifier. Resolving
 * first resolves the parent through the shared ResolveCache. The subclass then lists the
 * candidates in that parent's scope through GetObjectsInSameScope, and the one whose name matches
 * is kept.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
	public abstract class IdentifierWithParent<TIdentifier, TIdentifiable, TParent> : Identifier<TIdentifiable>
		where TIdentifier: IdentifierWithParent<TIdentifier, TIdentifiable, TParent>
		where TIdentifiable: class, IIdentifiable
		where TParent: class, IIdentifiable
	{
		private readonly Identifier<TParent> parentId;
		
		/// <summary>
		/// A handler is attached to both this identifier and its parent, so a change raised by the
		/// parent also reaches the child's subscribers; remove detaches it from both.
		/// </summary>
		public override event System.Action Changed
		{
			add
			{
				base.Changed += value;
				parentId.Changed += value;
			}
			remove
			{
				base.Changed -= value;
				parentId.Changed -= value;
			}
		}

		protected IdentifierWithParent(Identifier<TParent> parentId, string name) : base(name)
		{
			if (parentId == null)
			{
				throw new System.ArgumentNullException("parentId");
			}
			this.parentId = parentId;
		}

		public Identifier<TParent> ParentId
		{
			get { return parentId; }
		}

		protected abstract IEnumerable<TIdentifiable> GetObjectsInSameScope(TParent parent);

		public override void MakeIdenticalTo(IIdentifier newIdentifier)
		{
			var idWithParent = newIdentifier as IdentifierWithParent<TIdentifier, TIdentifiable, TParent>;
			if (idWithParent == null)
			{
				throw new System.InvalidOperationException();
			}
			base.MakeIdenticalTo(newIdentifier);
			// When the parent has a parent of its own, its override carries the copy further up
			// the chain.
			ParentId.MakeIdenticalTo(idWithParent.ParentId);
		}
		public string ToString(IModule module)
		{
			// Inside the module that is the parent, the bare name is enough; with no module or any
			// other module, the full ToString form is used.
			if (module == null || !ParentId.Equals(module.Identifier))
				return ToString();
			return Name;
		}


		public override int GetHashCode()
		{
			return HashUtil.Combine(base.GetHashCode(), parentId.GetHashCode());
		}

		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
				return false;
			var idWithParent = (IdentifierWithParent<TIdentifier, TIdentifiable, TParent>) obj;
			return Equals(idWithParent.parentId, parentId);
		}

		public override IEnumerable<IIdentifier> GetAllIdentifiers()
		{
			foreach (var identifier in parentId.GetAllIdentifiers())
			{
				yield return identifier;
			}
			yield return this;
		}

		public override Result<IIdentifiable> ResolveUntypedUncached(IHasContext context)
		{
			var result = ResolveCache.Instance.Resolve(parentId, context);
			if (result.Successful)
			{
				// Names match ordinally, so case counts; VerifySingle builds the result from the
				// candidates that remain.
				var candidates = GetObjectsInSameScope(result.Value).Where(o => string.CompareOrdinal(o.Name, Name) == 0);
				return this.VerifySingle<IIdentifiable>(candidates);
			}
			// A failed parent resolution passes the parent's exception and message on unchanged.
			return Result.Failure<IIdentifiable>(result.Exception, result.ErrorMessage);
		}

		public override string DebuggerDisplay
		{
			get { return string.Format("{0} > {1}", parentId.DebuggerDisplay, base.DebuggerDisplay); }
		}
	}
}
