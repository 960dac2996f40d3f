/*
 * Limits an object-typed data set parameter by a name and an XPath constraint, both kept in
 * UndoAware wrappers and changed through UndoManager.PropDo. The XPath constraint works against
 * the entity that the owning parameter's type points to. Postprocess resolves that entity and
 * passes it in a context. Usage collection and Check forward to the constraint with a label naming
 * the parameter, and each of these steps is skipped when Constraint is null.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.DataStorage.DataSets
{
    /// <summary>
    /// Parameter constraint for data set parameters of type Object.
    /// </summary>
    [ModelClass("DataSets", "DataSetObjectConstraint")]
    public class DataSetObjectConstraint : DataSetParameterConstraint, IPostprocess, IHasUsages
    {
        /// <summary>
        /// Static, so every instance shares this one naming configuration.
        /// </summary>
        public static NameConfig NameConfig { get; } = NameConfig.AllowReservedWordsConfig;

        private readonly UndoAware<string> name;
        private readonly UndoAware<XPathConstraint> constraint;

        public DataSetObjectConstraint(IDataSetParameter container)
            : base(container)
        {
            this.name = new UndoAware<string>(this, "");
            // Created without a starting value, unlike the name. The methods below guard
            // Constraint with ?. so a null constraint is skipped.
            this.constraint = new UndoAware<XPathConstraint>(this);
        }

        [ModelProperty("Name")]
        public string Name
        {
            get { return this.name.Value; }
            set
            {
                UndoManager.PropDo(this, "name", ()
                    => this.name.Value = value);
            }
        }

        [ModelProperty("XPathConstraint")]
        internal XPathConstraint Constraint
        {
            get { return this.constraint.Value; }
            set
            {
                UndoManager.PropDo(this, "constraint", ()
                    => this.constraint.Value = value);
            }
        }


        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Resolves the entity id of the container parameter's type from this object, then pairs
        /// this object with the result. The resolved entity is passed on without a null check.
        /// </summary>
        private XPathConstraintContext GetXPathConstraintContext()
        {
            var context = this.Container.Type.EntityId.Resolve(this);
            return new XPathConstraintContext(this, context);
        }

        public void Postprocess()
        {
            this.Constraint?.Postprocess(this.GetXPathConstraintContext());
        }


        void IHasUsages.CollectUsages(AddUsageCallback addUsage)
        {
            // The description names the owning parameter, so each collected usage can be traced
            // back to it.
            this.Constraint?.CollectUsages(addUsage, this, "XPath constraint of parameter '" + this.Container.Name + "'");
        }

        public override void Check(IProblems problems)
        {
            // Base checks run first, then the XPath check, which files its problems under the
            // parameter's name.
            base.Check(problems);
            this.Constraint?.Check(problems, this, "Parameter '" + this.Container.Name + "'");
        }
    }
}
