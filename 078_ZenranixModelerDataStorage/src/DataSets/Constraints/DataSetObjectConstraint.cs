/*
 * Limits a data set parameter by a name and an optional XPath constraint, which starts as null and
 * may be absent in storage. Post-processing, usage collection and checks all pass through to that
 * constraint when it is present. The parameter's entity type serves as the XPath context, and the
 * parameter's name appears in messages.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.DataStorage.DataSets.Constraints
{
	[ModelClass(nameof(DataSets), nameof(DataSetObjectConstraint))]
	public sealed class DataSetObjectConstraint : DataSetParameterConstraint, IPostprocess, INamedDocumentObject, IHasUsages
	{
		public const string DEFAULT_NAME = "";

		[ModelProperty(name: nameof(Name), retentionType: RetentionType.SecondaryDocument, sdkName: Names.Name)]
		private readonly UndoAware<string> _name;

		[ModelProperty(name: "XPathConstraint", retentionType: RetentionType.SecondaryDocument, sdkName: Names.Constraint, optional: true)]
		private readonly UndoAware<XPathConstraint> _constraint;

		public static NameConfig NameConfig => NameConfig.AllowReservedWordsConfig;

		public string Name
		{
			get => _name.Value;
			set => _name.Value = value;
		}

		public XPathConstraint Constraint
		{
			get => _constraint.Value;
			set => _constraint.Value = value;
		}

		public override string ToString()
		{
			return Name;
		}

		private XPathConstraintContext GetXPathConstraintContext() =>
			new XPathConstraintContext(this, IdentifierUtil.Resolve(Container.Type.EntityId, this), refersToEntity: false);

		/// <summary>
		/// A missing constraint reads as an empty string.
		/// </summary>
		public string GetXPathConstraintAsString() => Constraint?.ToString() ?? "";

		public void SetXPathConstraint(string s)
		{
			Constraint = XPathConstraint.FromString(s);
		}

		public void Postprocess()
		{
			Constraint?.Postprocess(GetXPathConstraintContext());
		}

		/// <summary>
		/// Reached only through the IHasUsages interface, so callers holding that interface get a
		/// label naming the parameter, while the public overload below labels usages just
		/// "Constraint".
		/// </summary>
		void IHasUsages.CollectUsages(AddUsageCallback addUsage)
		{
			Constraint?.CollectUsages(addUsage, this, "XPath constraint of parameter '" + Container.Name + "'");
		}

		public override void Check(IProblems problems)
		{
			base.Check(problems);

			// Base checks run first; then the constraint reports its problems, tagged with the
			// parameter's name.
			Constraint?.Check(problems, this, "Parameter '" + Container.Name + "'");
		}

		public DataSetObjectConstraint(IDataSetParameter container)
			: base(container)
		{
			_name = new UndoAware<string>(this, DEFAULT_NAME);
			_constraint = new UndoAware<XPathConstraint>(this, null);
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			Constraint?.CollectUsages(addUsage, this, "Constraint");
		}
	}
}
