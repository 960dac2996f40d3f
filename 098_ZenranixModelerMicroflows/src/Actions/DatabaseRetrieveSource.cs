/*
 * Models a retrieve source that reads objects of one entity from the database. The objects can be
 * filtered by an XPath constraint, ordered by a sort item list and limited by a range. Entity,
 * range and constraint sit in undo-aware fields, while the sort list is a plain field; setting the
 * range or the sort list rejects null and points the new value's Container back at this source.
 * The default range is a ConstantRange, so whether the result is an object or a list follows the
 * range's IsList. Whether the owning document is a nanoflow changes the XPath bracket style and
 * the association types offered in the member tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.Microflows.Actions
{
  [ModelClassAttribute("Microflows", "DatabaseRetrieveSource", SdkName = "Microflows$DatabaseRetrieveSource")]
  [UINameAttribute("From database")]
  public sealed class DatabaseRetrieveSource : RetrieveSource, IXPathConstraintContextProvider, IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, ModelSDK.Structures.IElement, IRangeContainer, ISortingsListContainer, IEntityContainer, IPostprocess, IHasUsages
  {
    private readonly UndoAware<EntityIdentifier> _entityId;
    private readonly UndoAware<RetrieveRange> _range;
    private readonly UndoAware<XPathConstraint> _xPathConstraint;
    private SortItemList sortItemList;

    public IEntity Entity
    {
      get
      {
        // Resolution is delegated to EntityContainerUtil using this source as the entity
        // container.
        return EntityContainerUtil.GetEntity((IEntityContainer) this);
      }
      set
      {
        // Only the identifier is stored; assigning null clears EntityId.
        this.EntityId = value?.Identifier;
      }
    }

    public bool InsideNanoflow
    {
      get
      {
        return this.GetDocument() is Nanoflow;
      }
    }

    public override DataType VariableDataType
    {
      get
      {
        // Without a resolved entity the type is Unknown; otherwise the default ConstantRange gives
        // List(entity) and one with SingleObject set gives Object(entity).
        if (this.Entity == null)
          return DataType.Unknown;
        if (!this.Range.IsList)
          return DataType.Object(this.Entity);
        return DataType.List(this.Entity);
      }
    }

    public override DataType VariableDataTypeForLabel
    {
      get
      {
        // An unset entity still labels as AnyList or AnyObject, following the range, while a set
        // but unresolvable EntityId falls through to VariableDataType and shows Unknown.
        if ((Identifier) this.EntityId != (Identifier) null)
          return this.VariableDataType;
        if (this.Range.IsList)
          return DataType.AnyList;
        return DataType.AnyObject;
      }
    }

    public IMicroflowExpressionContext CreateExpressionContext(params DataType[] expectedTypes)
    {
      return this.Container.CreateExpressionContext(expectedTypes);
    }

    public bool UseOffset
    {
      get
      {
        // When the entity is unset or does not resolve, offset counts as supported; otherwise it
        // follows the entity's skip capability.
        return this.Entity?.Capabilities.IsSkipSupported ?? true;
      }
    }

    public bool UseLimit
    {
      get
      {
        // Same fallback for limits, following the top capability; ConstantRange.Check reads this
        // to reject a single-object range.
        return this.Entity?.Capabilities.IsTopSupported ?? true;
      }
    }

    public MemberTreeConfig MemberTreeConfig
    {
      get
      {
        // Inside a nanoflow, associations at the top level are limited to one-to-many, while the
        // next level of associated entities allows any association type.
        return new MemberTreeConfig()
        {
          IncludeAttributes = true,
          AllowedAssociationTypes = this.InsideNanoflow ? AllowedAssociationType.OneToMany : AllowedAssociationType.Any,
          AssociatedConfig = new MemberTreeConfig()
          {
            IncludeAttributes = true,
            AllowedAssociationTypes = AllowedAssociationType.Any
          }
        };
      }
    }

    public bool SortingSupportedForCalculatedAttributes
    {
      get
      {
        // Sorting on calculated attributes is never offered for database retrieves.
        return false;
      }
    }

    public void Postprocess()
    {
      XPathConstraint xpathConstraint = this.XPathConstraint;
      // Postprocessing runs only when a constraint exists, using the context built from the
      // current entity and scope variables.
      if (xpathConstraint == null)
        return;
      xpathConstraint.Postprocess(this.GetXPathConstraintContext());
    }

    public override void Check(IProblems problems)
    {
      XPathConstraint xpathConstraint = this.XPathConstraint;
      if (xpathConstraint != null)
        xpathConstraint.Check(problems, (IDocumentObject) this.Container, "");
      this.SortItemList.Check(problems);
      // The entity is taken from VariableDataType, and a non-persistable entity gets CE0056
      // attached both to this source and to the entity.
      IEntity entity = (IEntity) this.VariableDataType.EntityId.Resolve((IHasContext) this);
      if (entity != null && !entity.Persistable)
        problems.AddError(ProblemDescriptions.CE0056__ENTITY_CANNOT_BE_RETRIEVED_FROM_DATABASE_BECAUSE_IT_NONPERSISTABLE(entity.ToString())).At((IDocumentObject) this).At((IDocumentObject) entity);
      // The range is checked last, after the constraint, the sort list and the entity.
      this.Range.Check(problems);
    }

    public override void RenameVariable(string oldName, string newName)
    {
      // The constraint's rename result is stored back through the property, and a null constraint
      // stays null.
      this.XPathConstraint = this.XPathConstraint?.RenameVariable(oldName, newName);
      this.Range.RenameVariable(oldName, newName);
    }

    public override IList<string> GetUsedVariables()
    {
      // Collects the constraint's referred variables first, then the range's; duplicates are not
      // removed.
      List<string> stringList = new List<string>();
      if (this.XPathConstraint != null)
        stringList.AddRange((IEnumerable<string>) this.XPathConstraint.GetReferredVariables());
      stringList.AddRange((IEnumerable<string>) this.Range.GetUsedVariables());
      return (IList<string>) stringList;
    }

    public string GetXPathConstraintAsString()
    {
      // Yields an empty string when no constraint is set.
      return this.XPathConstraint?.ToString() ?? "";
    }

    public void SetXPathConstraint(string s)
    {
      // Parses the text with XPathConstraint.FromString and replaces the current constraint.
      this.XPathConstraint = Zenranix.Modeler.XPathConstraints.XPathConstraint.FromString(s);
    }

    private XPathConstraintContext GetXPathConstraintContext(IEntity entity)
    {
      // Each scope variable is exposed to the constraint as an XPathVariable with its name and
      // type; nanoflows use square-bracket handling and microflows use curly braces.
      return new XPathConstraintContext((IHasContext) this, entity, false, Enumerable.Select<Variable, XPathVariable>((IEnumerable<Variable>) this.Container.ScopeVariables, v => new XPathVariable(v.Name, (DataType) v.DataType)), this.InsideNanoflow ? XPathHandlingType.SquareBrackets : XPathHandlingType.CurlyBraces, new DataType?());
    }

    public IXPathConstraintContext GetXPathConstraintContext()
    {
      IEntity entity = (IEntity) null;
      // The entity stays null when no EntityId is set and is passed as null into the context.
      if ((Identifier) this.EntityId != (Identifier) null)
        entity = this.EntityId.Resolve((IHasContext) this);
      return (IXPathConstraintContext) this.GetXPathConstraintContext(entity);
    }

    public DatabaseRetrieveSource(RetrieveAction container) : base(container)
    {
      this._entityId = new UndoAware<EntityIdentifier>((IUndoManagerProvider) this, (EntityIdentifier) null, false);
      // The range defaults to a ConstantRange whose container is this source, and the sort list is
      // likewise created with this source as its container.
      this._range = new UndoAware<RetrieveRange>((IUndoManagerProvider) this, (RetrieveRange) new ConstantRange((IRangeContainer) this), false);
      this._xPathConstraint = new UndoAware<XPathConstraint>((IUndoManagerProvider) this, (XPathConstraint) null, false);
      this.sortItemList = new SortItemList((ISortingsListContainer) this);
    }

    [Zenranix.Modeler.Storage.ModelPropertyAttribute("Entity", RetentionType.Model, SdkName = "entity", Optional = true)]
        public EntityIdentifier EntityId
        {
            get
            {
                return this._entityId.Value;
            }
            set
            {
                this._entityId.Value = value;
            }
        }

        [Zenranix.Modeler.Storage.ModelPropertyAttribute("Range", RetentionType.Model, SdkName = "range")]
        public RetrieveRange Range
        {
            get
            {
                return this._range.Value;
            }
            set
            {
                // A retrieve source always has a range, so null is refused before anything is
                // stored.
                if (value == null)
                    throw new ArgumentNullException("value");
                this._range.Value = value;
                // The container is re-pointed after storing, so a range moved in from elsewhere
                // queries this source for UseLimit and similar settings.
                value.Container = (IRangeContainer)this;
            }
        }

        [Zenranix.Modeler.Storage.ModelPropertyAttribute("XpathConstraint", RetentionType.Model, SdkName = "xPathConstraint", Optional = true)]
        public XPathConstraint XPathConstraint
        {
            get
            {
                return this._xPathConstraint.Value;
            }
            set
            {
                this._xPathConstraint.Value = value;
            }
        }

        [Zenranix.Modeler.Storage.ModelPropertyAttribute("NewSortings", RetentionType.Model, SdkName = "sortItemList")]
        public SortItemList SortItemList
        {
            get
            {
                return this.sortItemList;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                this.sortItemList = value;
                // As with Range, the new list is made to report back to this source.
                value.Container = (ISortingsListContainer)this;
            }
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            // The entity identifier is reported as "Entity" whether or not it is set, and
            // constraint usages follow only when a constraint exists.
            addUsage((IDocumentObject)this, (IIdentifier)this.EntityId, "Entity", (Func<string>)null, (Func<bool>)null, new bool?(true), new bool?(false));
            if (this.XPathConstraint == null)
                return;
            this.XPathConstraint.CollectUsages(addUsage, (IDocumentObject)this, "XPath Constraint");
        }
        public override string GetHelpPageName()
    {
      return "retrieve";
    }
  }
}
