/*
 * Represents an entity's specialization of another entity, which is named by an EntityIdentifier
 * that may never be null. The persistability and system-attribute flags are read from the end of
 * the owning entity's generalization chain. Attribute and association collection resolves the
 * parent and delegates up the chain, passing a shared beenThere set along. Check reports cyclic
 * inheritance starting from the owning entity and rejects parents whose capabilities forbid
 * specialization.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System.Linq;

namespace Zenranix.Modeler.DomainModels
{
    [ModelClass("DomainModels", "Generalization", SdkName = "DomainModels$Generalization")]
    public sealed class Generalization : GeneralizationBase, ICheckable, IHasUsages
    {
        private readonly UndoAware<EntityIdentifier> _generalizationId;

        /// <summary>
        /// Reads the undo-aware storage property, whose constructor and setter both reject null.
        /// </summary>
        public override EntityIdentifier GeneralizationId
        {
            get { return GeneralizationIdStorage; }
        }

        public override bool Persistable
        {
            get { return this.GetPropertyFromGeneralizationRoot(i => i.Persistable, false); }
        }

        public override bool HasCreatedDate
        {
            get { return this.GetPropertyFromGeneralizationRoot(i => i.HasCreatedDate, false); }
        }

        public override bool HasChangedDate
        {
            get { return this.GetPropertyFromGeneralizationRoot(i => i.HasChangedDate, false); }
        }

        public override bool HasOwner
        {
            get { return this.GetPropertyFromGeneralizationRoot(i => i.HasOwner, false); }
        }

        public override bool HasChangedBy
        {
            get { return this.GetPropertyFromGeneralizationRoot(i => i.HasChangedBy, false); }
        }

        /// <summary>
        /// Drops the first element of the chain and inspects the last one. Example: C specializes
        /// B, and B specializes A, which has a NoGeneralization. The chain C, B, A becomes B, A, so
        /// A's flag is returned. An empty remainder, or a last base of another kind, gives
        /// defaultValue.
        /// </summary>
        private T GetPropertyFromGeneralizationRoot<T>(Func<NoGeneralization, T> getProperty, T defaultValue)
        {
            var generalizationChainExceptCurrent = Container.GeneralizationsIncludingSelf().Skip(1).ToList();
            if (generalizationChainExceptCurrent.Any())
            {
                var lastGeneralizationBase = generalizationChainExceptCurrent.Last().GeneralizationBase;
                if (lastGeneralizationBase is NoGeneralization)
                {
                    return getProperty((NoGeneralization) lastGeneralizationBase);
                }
            }

            return defaultValue;
        }

        public override void CollectAttributes(bool includeInherited, bool includeSystem, HashSet<IEntity> beenThere, List<IAttr> result)
        {
            // An unresolvable parent contributes nothing.
            var generalization = IdentifierUtil.Resolve(GeneralizationId, this);
            if (generalization == null)
                return;

            // With includeInherited, the parent gathers its own attributes and its ancestors';
            // otherwise, only system attributes from the parent chain are added, and only if
            // includeSystem is set.
            if (includeInherited) 
                generalization.CollectAttributes(true, true, includeSystem, beenThere, result);
            else if (includeSystem) 
                generalization.GeneralizationBase.CollectSystemAttributes(beenThere, result);
        }

        public override void CollectAssociations(bool includeInherited, AssociationDirection direction, AllowedAssociationType allowedTypes, bool includeSystem, HashSet<IEntity> beenThere, List<IAssociation> result)
        {
            var generalization = IdentifierUtil.Resolve(GeneralizationId, this);
            if (generalization == null)
                return;

            if (includeInherited)
                generalization.CollectAssociations(true, direction, allowedTypes, includeSystem, beenThere, result);
            else if (includeSystem)
                generalization.GeneralizationBase.CollectSystemAssociations(direction, allowedTypes, beenThere, result);
        }

        protected internal override void CollectSystemAssociations(AssociationDirection direction, AllowedAssociationType allowedTypes, HashSet<IEntity> beenThere, List<IAssociation> result)
        {
            // beenThere.Add returns false for an entity that was already visited. That ends the
            // walk, so a cyclic chain cannot recurse forever.
            if (!beenThere.Add(Container))
                return;

            var generalization = IdentifierUtil.Resolve(GeneralizationId, this);
            if (generalization != null)
                generalization.GeneralizationBase.CollectSystemAssociations(direction, allowedTypes, beenThere, result);
        }

        protected internal override void CollectSystemAttributes(HashSet<IEntity> beenThere, List<IAttr> attrs)
        {
            if (!beenThere.Add(Container))
                return;

            var generalization = IdentifierUtil.Resolve(GeneralizationId, this);
            if (generalization != null)
                generalization.GeneralizationBase.CollectSystemAttributes(beenThere, attrs);
        }

        void ICheckable.Check(IProblems problems)
        {
            // Starts a fresh path at the owning entity. A cycle is reported from here only if it
            // returns to this entity.
            CheckForCyclicInheritance(problems, Container, new List<IEntity>());

            // Example: a remote parent gives "External entities cannot be specialized."; any other
            // parent lacking the capability gives the System whitelist message.
            if (Generalization != null && !Generalization.Capabilities.CanHaveSpecialization)
            {
                var message = Generalization.IsRemote
                    ? "External entities cannot be specialized."
                    : "Only the following System entities can be specialized: " +
                      SystemModule.SpecializationWhiteList.CommasAnd() + ".";
                problems.LegacyAddError(message).At(this);
            }
        }

        private static void CheckForCyclicInheritance(IProblems problems, IEntity entity, List<IEntity> beenThere)
        {
            // Trace for A to B to A: A and B are added, then A is found again and beenThere[0] is
            // A, so the error lists 'A', 'B'. For A to B to C to B, B is found with beenThere[0]
            // equal to A, so nothing is reported from A's check.
            if (beenThere.Contains(entity))
            {
                if (beenThere[0] == entity)
                {
                    string cycle = String.Join(", ", beenThere.ConvertAll(m => "'" + m.Identifier + "'"));
                    problems.AddError(ProblemDescriptions.CE0082__CYCLIC_INHERITANCE(cycle)).At(entity);
                }

                return;
            }

            beenThere.Add(entity);

            var generalization = entity.GeneralizationBase as Generalization;
            if (generalization == null)
            {
                return;
            }

            IEntity parent = generalization.Generalization;
            if (parent != null)
                CheckForCyclicInheritance(problems, parent, beenThere);
        }

        /// <summary>
        /// Null identifiers are rejected both here and in the storage setter.
        /// </summary>
        public Generalization(IEntity container, [NotNull] EntityIdentifier generalizationId) : base(container)
        {
            if (generalizationId == null)
                throw new ArgumentNullException("generalizationId");
            _generalizationId = new UndoAware<EntityIdentifier>(this, generalizationId);
        }

        [UsedImplicitly]
        private Generalization(IEntity container) : this(container, EntityIdentifier.FromString("dummy.entity")) {}

        /// <summary>
        /// Persisted by id under the name "Generalization" and marked public for the SDK. It is
        /// private in code, so only the read-only GeneralizationId override is visible.
        /// </summary>
        [ModelProperty("Generalization", RetentionType.Id, SdkName = "generalization", IsPublic = true)]
        private EntityIdentifier GeneralizationIdStorage
        {
            get { return _generalizationId.Value; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");

                _generalizationId.Value = value;
            }
        }


        public void CollectUsages(UsagesInfo usages)
        {
            usages.AddUsage(this, GeneralizationIdStorage, "Generalization");
        }
    }
}
