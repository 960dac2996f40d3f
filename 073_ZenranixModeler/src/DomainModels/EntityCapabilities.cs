/*
 * Answers what the modeler may do with one entity, working out every answer on demand from the
 * wrapped entity. Nothing is cached, so each property reflects the entity at the moment it is
 * read. Most checks depend on whether the entity is remote. Most of the Result-returning ones pair
 * that condition with a reason phrase about an external entity.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    public class EntityCapabilities : IEntityCapabilities
    {
        /// <summary>
        /// The entity being described; every property reads it live, so answers follow later edits
        /// to the entity.
        /// </summary>
        private readonly IEntity container;

        public EntityCapabilities(IEntity container)
        {
            this.container = container;
        }

        /// <summary>
        /// True only for a local entity marked persistable; a remote entity counts as not
        /// persistable even when its flag is set.
        /// </summary>
        private bool IsPersistable
        {
            get { return container.Persistable && !container.IsRemote; }
        }

        private bool IsRemote
        {
            get { return container.IsRemote; }
        }

        public bool IsCountable
        {
            // With no source the entity is countable; otherwise the source decides.
            get { return container.Source?.IsCountable ?? true; }
        }

        public bool CanEdit
        {
            get { return container.Container.Editable; }
        }

        public bool CanHaveGeneralization
        {
            get { return !IsRemote; }
        }

        public bool CanHaveSpecialization
        {
            get
            {
                // An entity in a system module may be specialized only when its name is in the
                // whitelist; an entity in any other module only needs to be local.
                bool canHaveSpecialization = !IsRemote && (!container.GetModule().IsSystemModule || SystemModule.SpecializationWhiteList.Contains(container.Name));
                return canHaveSpecialization;
            }
        }

        public Result CanOwnAssociation(IEntity otherSide)
        {
            // A local entity can own an association to anything, while a remote entity can own one
            // only when the other side is remote too.
            return Result.Conditional(!IsRemote || otherSide.IsRemote, ", because it is an external entity");
        }

        public bool CanEditSystemMembers
        {
            // Requires editability, a local entity and a generalization base that is a
            // NoGeneralization instance.
            get { return CanEdit && !IsRemote && container.GeneralizationBase is NoGeneralization; }
        }

        public bool CanEditPersistable
        {
            get { return !IsRemote; }
        }

        public bool CanAddAttributes
        {
            get { return true; }
        }

        public bool CanPasteAttributes
        {
            get { return !IsRemote; }
        }

        public bool CanAddAssociation(IEntity toEntity)
        {
            // Unlike CanOwnAssociation, this fails only when both ends are remote.
            return !IsRemote || !toEntity.IsRemote;
        }
        
        public bool CanEditValidationRules
        {
            get { return CanEdit && IsPersistable; }
        }

        public bool CanEditEventHandlers
        {
            get { return CanEdit && !IsRemote; }
        }

        public bool CanEditIndexes
        {
            get { return CanEdit && IsPersistable; }
        }

        public bool CanEditAccessRules
        {
            get { return CanEdit; }
        }

        public Result CanHaveAccessRuleXPathConstraints
        {
            get { return Result.Conditional(container.Source?.SupportsAccessRuleConstraints ?? true, ", because it is a non materialized entity");  }
        }

        public Result CanCommit
        {
            get { return Result.Conditional(!IsRemote, ", because it is an external entity"); }
        }

        public Result CanCreate
        {
            get { return Result.Conditional(!IsRemote, ", because it is an external entity"); }
        }

        public Result CanDelete
        {
            get { return Result.Conditional(!IsRemote, ", because it is an external entity"); }
        }

        public Result CanRollback
        {
            get { return Result.Conditional(!IsRemote, ", because it is an external entity"); }
        }

        public Result CanWrite
        {
            get { return Result.Conditional(!IsRemote, ", because it is an external entity"); }
        }

        public Result CanWriteAttributes
        {
            get
            {
                return Result.Conditional(!IsRemote, ", because it is part of an external entity");
            }
        }

        /// <summary>
        /// Functions that SupportsXPathFunction refuses for remote entities.
        /// </summary>
        private static readonly List<string> unsupportedXPathFunctions = new List<string>()
        {
            "day-of-year-from-dateTime", 
            "weekday-from-dateTime",
            "week-from-dateTime",
            "avg",
            "max",
            "min",
            "sum"
        };

        public Result CanBeUsedInOql
        {
            get { return Result.Conditional(!IsRemote, ", because it is an external entity"); }
        }

        public Result SupportsXPathFunction(string function)
        {
            // Local entities accept every function; for a remote entity "sum" fails, while a
            // function not in the list passes.
            return Result.Conditional(!IsRemote || !unsupportedXPathFunctions.Contains(function), ", because it is an external entity");
        }
    }
}
