/*
 * A database-backed list view data source: it picks objects of the entity at the end of an entity
 * path, with search attributes, a sort bar and an optional XPath constraint. Search paths and the
 * constraint live in undo-aware containers, and the constraint setter records a named undo step.
 * Check requires a persistable entity, and requires each search attribute that resolves to have an
 * allowed numeric or string type and not be calculated. It then defers to the sort bar and the
 * constraint. Export writes the path and a one-line constraint, and the nested path config
 * requires persistable paths that produce a list.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SortBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;
using Zenranix.Modeler.XPathConstraints;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources
{
    [UIName("Database")]
    [ModelClass("Forms", "ListViewDatabaseSource", OldQualifiedNames = new[]{"Forms$ListViewSource"})]
    public class ListViewDatabaseSource : EntityPathSource, IGridSortBarContainer, IXPathConstraintContextProvider, IPostprocess
    {
        // Check compares the exact runtime type of an attribute's type object against this list,
        // so a subclass of one of these types would not match.
        public static readonly ReadOnlyList<Type> AllowedSearchTypes = new[]
        {
            typeof(AutoNumberAttributeType),
            typeof(CurrencyAttributeType),
            typeof(FloatAttributeType),
            typeof(IntegerAttributeType),
            typeof(LongAttributeType),
            typeof(DecimalAttributeType),
            typeof(StringAttributeType)
        }.ToList().ReadOnly();

        // Exposed directly through SearchPaths, so the grid form and SetSearchAttributes change
        // this list in place rather than replacing it.
        private readonly UndoAwareList<AttributePath> searchPaths;
        // Unlike the constraint, replacing the sort bar through the setter is a plain assignment
        // that does not pass through UndoManager.
        private GridSortBar sortBar;
        private readonly UndoAware<XPathConstraint> _xPathConstraint;

        public ListViewDatabaseSource(EntityWidget container, EntityPath entityPath)
            : base(container, entityPath)
        {
            searchPaths = new UndoAwareList<AttributePath>(this);
            sortBar = new GridSortBar(this);
            // A null constraint means no constraint; every member below that uses it checks for
            // null first.
            _xPathConstraint = new UndoAware<XPathConstraint>(this, null);
        }

        // Leaves EntityPath null, for which GetDescriptionDetails returns empty text.
        public ListViewDatabaseSource(EntityWidget container)
            : this(container, null)
        {
        }

        [ModelProperty("SearchAttributes", RetentionType.Always)]
        public IList<AttributePath> SearchPaths
        {
            get { return searchPaths; }
        }

        [ModelProperty("SortBar", RetentionType.Always)]
        public GridSortBar SortBar
        {
            get { return sortBar; }
            set { sortBar = value; }
        }
        [ModelProperty("XPathConstraint", RetentionType.Always)]
        public XPathConstraint XPathConstraint
        {
            get { return _xPathConstraint.Value; }
            // Wrapping the assignment in PropDo under the label "XPath constraint" makes each
            // change one undoable step.
            set { UndoManager.PropDo(this, "XPath constraint", () => _xPathConstraint.Value = value); }
        }

        public override void CollectUsages(UsagesInfo usages)
        {
            base.CollectUsages(usages);
            foreach (AttributePath searchPath in SearchPaths)
            {
                usages.AddUsage(this, searchPath);
            }
            if (XPathConstraint != null)
                XPathConstraint.CollectUsages(usages.Add, this, "XPath constraint");

        }

        // Replaces the whole list, wrapping each id in a path of its own; duplicates are dropped
        // first, so ids a, b, a give paths for a and b in that order, and empty input just clears
        // the list.
        public void SetSearchAttributes(IEnumerable<AttributeIdentifier> newSearchAttributeIds)
        {
            SearchPaths.Clear();
            SearchPaths.AddRange(newSearchAttributeIds.Distinct().Select(attributeId => new AttributePath(attributeId)));
        }

        public override void CollectControls(IGroup grp)
        {
            base.CollectControls(grp);

            CommonFormHelper.CollectXPathConstraintControlsHelper(grp, this, () => XPathConstraint, v => XPathConstraint = v);
        }

        protected override LocalizableString GetDescriptionDetails()
        {
            // Only the first step's association is named, so a path starting with association
            // Order_Customer gives ", by XPath over association 'Order_Customer'" however many
            // steps follow.
            return EntityPath == null
                       ? LocalizableString.Empty
                       : Localizations.NotI18n(EntityPath.HasSteps
                             ? string.Format(", by XPath over association '{0}'", EntityPath.Steps[0].AssociationId.Name)
                             : ", by XPath");
        }

        public override void WriteProperties(IExportContext context, JsonWriter writer)
        {
            // The type tag is always "xpath" for this source.
            JsonWriterUtil.WriteProperty(writer, "type", "xpath");
            JsonWriterUtil.WriteProperty(writer, "path", EntityPath.ToString());

            // The constraint is trimmed and stripped of newlines so the exported value is a single
            // line; the property is left out when there is no constraint.
            if (XPathConstraint != null)
                JsonWriterUtil.WriteProperty(writer, "constraint", FormExporter.TrimAndRemoveNewLines(XPathConstraint.ToString()));
        }

        public override bool Check(IProblems problems)
        {
            // A failed base check stops here and returns false, so none of the checks below run.
            if (!base.Check(problems))
                return false;

            // The persistability error is reported, but checking goes on and the method still
            // returns true.
            if (!EntityContainerUtil.GetEntity(this).Persistable)
            {
                problems.LegacyAddError("A database data source cannot be based on entity {0} because it is not persistable.", EntityContainerUtil.GetEntity(this)).At(this).At(EntityContainerUtil.GetEntity(this));
            }

            foreach (AttributePath path in SearchPaths)
            {
                IAttr attr = path.Resolve(this);
                // Search paths that no longer resolve are skipped here and raise no error in this
                // loop.
                if (attr == null)
                    continue;

                // The type test comes first and the calculated test applies only to allowed types,
                // so each attribute yields at most one error.
                if (!AllowedSearchTypes.Contains(attr.Type.GetType()))
                {
                    problems.LegacyAddError("Attribute '{0}' of type '{1}' is not allowed as search attribute.", attr.Name, Description.Type(attr.Type)).AtProperty(this, "Search attributes");
                }
                else if (attr.IsCalculated)
                {
                    problems.LegacyAddError("Calculated attribute '{0}' is not allowed as search attribute.", attr.Name).AtProperty(this, "Search attributes");
                }
            }

            SortBar.Check(problems, true);
            if (XPathConstraint != null)
                XPathConstraint.Check(problems, this);

            return true;
        }

        public void Postprocess()
        {
            if (XPathConstraint != null)
                XPathConstraint.Postprocess(GetXPathConstraintContext());
        }

        public IXPathConstraintContext GetXPathConstraintContext()
        {
            // The constraint's enclosing entity is the entity resolved at the end point of the
            // path, not the widget's surrounding context.
            IEntity enclosingEntity = EntityPath.Apply(ep => ep.EndPointId.ApplyResolve(this));
            return new XPathConstraintContext(this, enclosingEntity, true);
        }

        public override IEntityPathConfig GetEntityPathConfig()
        {
            return new ListViewPathConfig();
        }

        // Limits which entity paths count as valid for a list view source.
        private class ListViewPathConfig : IEntityPathConfig
        {
            public Result IsValidPath(IHasContext context, IEntity enclosingEntity, EntityPath entityPath)
            {
                // A path is valid only if the persistability check and the list check both
                // succeed.
                return EntityPathConfigUtil.CheckPersistability(context, enclosingEntity, entityPath, true).And(CheckHasList(context, enclosingEntity, entityPath));
            }

            private static Result CheckHasList(IHasContext context, IEntity enclosingEntity, EntityPath entityPath)
            {
                // currEntity follows the path, so each step's association is resolved against the
                // entity reached by the previous step.
                IEntity currEntity = enclosingEntity;
                if (entityPath.HasSteps)
                {
                    bool hasList = false;
                    foreach (EntityPathStep step in entityPath.Steps)
                    {
                        IAssociation association = step.AssociationId.ResolveSystemAware(context, currEntity);
                        // Once true, hasList stays true; a reference step followed by a list step
                        // still passes, and the loop keeps advancing currEntity.
                        hasList = hasList || association.GetDataType(currEntity).IsList;
                        currEntity = step.EntityId.Resolve(context);
                    }

                    // A path with no steps skips this test and succeeds.
                    return Result.Conditional(hasList, "The entity path of a list view must result in a list.");
                }

                return Result.Success();
            }

            /// <summary>
            /// No single association is rejected; the rules are applied to the path as a whole.
            /// </summary>
            public Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association)
            {
                return Result.Success();
            }
        }
    }
}
