/*
 * A tree node that wraps one data member in a selection grid. It tracks whether the member is
 * checked and applies Result rules before allowing changes to the checked, optional or nillable
 * state. Those rules depend on whether the node is the root, meaning it has no parent, and on
 * whether its parent is checked. Validation gathers results for this node and then recursively for
 * children that are already loaded, without forcing lazy children to load. The parent link also
 * gives the siblings and the ancestor walk.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Eto.Drawing;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Integration;

/// <summary>
/// Represents common behavior of all Node data.
/// </summary>
public abstract class DataMemberNode : Node<IDataMember>, IDataMemberNode
{
  /// <summary>
  /// Resolved once, on first use, and shared by every node.
  /// </summary>
  protected readonly static Lazy<IIconManager> iconManager = new Lazy<IIconManager>(DIContainer.ServiceLocator.ObsoleteResolve<IIconManager>);
  protected readonly DataMemberNodeFactory factory;
  /// <summary>
  /// Null marks the root; only the constructor that takes a parent sets it.
  /// </summary>
  private readonly DataMemberNode parent;

  private bool isChecked;

  protected DataMemberNode(IDataMember element, DataMemberNode parent, Image icon, DataMemberNodeFactory factory, bool optimizedXml = false) : this(element, icon, factory, optimizedXml)
  {
    this.parent = parent;
  }

  /// <summary>
  /// The node name comes from the identifier, or is empty when it is null. Every node starts
  /// checked, so the factory overrides this through object initializers.
  /// </summary>
  protected DataMemberNode(IDataMember element, Image icon,
    DataMemberNodeFactory factory, bool optimizedXml = false) : base(element, element.DataMemberId?.ToString() ?? "", icon)
  {
    DataMember = element;
    OptimizedXml = optimizedXml;
    isChecked = true;
    this.factory = factory;
  }

  public override bool ShouldExpandRecursively() => !IsUnexpandedLazyNode();

  // This signifies the label that is shown in the datagrid.
  public string Label => Name;
  public virtual IEnumerable<string> WarningMessages => new List<string>();
  /// <summary>
  /// Both conditions must pass: a root can never be set nillable, and any other node only while it
  /// is checked.
  /// </summary>
  public virtual Result CanSetIsNillable => Result.Conditional(!IsRoot, "Root entity cannot be set to nillable from this dialog.")
      .And(CanBeChanged("Nillable"));

  /// <summary>
  /// Data member this object represents.
  /// </summary>
  public IDataMember DataMember { get; }

  public bool IsChecked
  {
    get => isChecked;
    set
    {
      // First check if value changes, then check if we can change it
      if (value == isChecked || CanToggleChecked.Failed)
      {
        return;
      }

      isChecked = value;
    }
  }

  public bool OptimizedXml { get; set; }
  public Identifier DataMemberId => DataMember?.DataMemberId;
  /// <summary>
  /// False for the root, because its parent is null.
  /// </summary>
  public bool IsCheckable => parent is {IsChecked: true};

  public bool IsOptional
  {
    get => DataMember.IsOptional;
    set
    {
      // A disallowed change is dropped without an error; the reason is available from
      // CanSetIsOptional.
      if (CanSetIsOptional.Failed)
      {
        return;
      }

      DataMember.IsOptional = value;
    }
  }

  public bool IsNillable
  {
    get => DataMember.IsNillable;
    set
    {
      if (CanSetIsNillable.Failed)
      {
        return;
      }

      DataMember.IsNillable = value;
    }
  }

  /// <summary>
  /// Collects only the messages of failed results from this node itself, not from its children.
  /// </summary>
  public IEnumerable<string> ErrorMessages =>
    ValidateNode().Where(result => result.Failed).Select(result => result.ErrorMessage.ToString());

  public abstract string Name { get; }

  public abstract string ExposedName { get; set; }

  /// <summary>
  /// Returns top level name.
  /// Top level name is the element name of data attribute and exposed name for data association
  /// </summary>
  public abstract string TopLevelName { get; }

  /// <inheritdoc />
  protected abstract Result ValidateTopLevelName { get; }

  /// <inheritdoc />
  public abstract Result CanSetExposedName { get; }

  public abstract Result CanSetExposedItemName { get; }
  /// <summary>
  /// Evaluates the rule for the opposite of the current state, which is the change a toggle would
  /// make.
  /// </summary>
  public Result CanToggleChecked => CanSetIsChecked(!isChecked);

  public Result CanSetIsChecked(bool value)
  {
    if (!value) {
      return CanUncheck;
    }

    return CanCheck;
  }


  /// <inheritdoc />
  public Result CanCheck => Result.Conditional(
      IsRoot || parent.IsChecked,
      Localizations.I18n("Entity '{0}' cannot be checked, please check the parent entity first.", Name)
    );

  /// <summary>
  /// Only the root is refused, so any non-root node can always be unchecked even when its children
  /// are checked.
  /// </summary>
  public Result CanUncheck => Result.Conditional(
      !IsRoot,
      Localizations.I18n("Entity '{0}' cannot be unchecked because it is the root entity.", Name)
    );

  public Result CanSetIsOptional => Result.Conditional(!IsRoot, "Root entity cannot be set to optional from this dialog.")
      .And(CanBeChanged("Optional"));

  /// <inheritdoc />
  /// <returns>Return the list of currently known children, it is used in the UI so it doesn't load child recursively</returns>
  public ReadOnlyList<DataMemberNode> Children => GetChildren().Cast<DataMemberNode>().ToList().ReadOnly();

  /// <summary>
  /// Returns an empty list for an unexpanded lazy node, so validation does not trigger loading.
  /// </summary>
  public ReadOnlyList<DataMemberNode> CachedChildren => IsUnexpandedLazyNode() ? ReadOnlyList<DataMemberNode>.Empty() : Children;

  /// <inheritdoc />
  public IEnumerable<Result> Validate() => ValidateNode().Concat(ValidateChildren());

  /// <inheritdoc />
  public void CheckChildren() => Children.OfType<DataAttributeNode>().ForEach(node => node.IsChecked = true);

  protected bool IsRoot => parent == null;

  protected Result CanBeChanged(string member) => Result.Conditional(IsChecked, Localizations.I18n("{0} cannot be changed because the member is not selected.", member));

  /// <summary>
  /// Only siblings that come before this node in the parent's order count. If A and C are both
  /// checked and share a top-level name, C is flagged but A is not. For the root, Siblings is
  /// empty, so parent is never dereferenced.
  /// </summary>
  protected bool HasDuplicateTopLevelName() =>
    Siblings.Where(s => parent.Children.IndexOf(s) <
                        parent.Children.IndexOf(this))
      .Any(dm => dm.TopLevelName == TopLevelName && dm.IsChecked);

  /// <summary>
  /// The first result always reflects the current checked state. The optional and nillable rules
  /// are checked only when those flags are set, and the top-level name only for checked non-root
  /// nodes.
  /// </summary>
  private IEnumerable<Result> ValidateNode()
  {
    yield return IsChecked ? CanCheck : CanUncheck;

    if (IsChecked)
    {
      if (IsOptional)
      {
        yield return CanSetIsOptional;
      }

      if (IsNillable)
      {
        yield return CanSetIsNillable;
      }

      if (!IsRoot)
      {
        yield return ValidateTopLevelName;
      }
    }
  }

  /// <summary>
  /// Recursion stops at unexpanded lazy nodes because they report no cached children.
  /// </summary>
  private IEnumerable<Result> ValidateChildren() => CachedChildren.SelectMany(child => child.Validate());

  private IEnumerable<DataMemberNode> Siblings => !IsRoot ? parent.Children.Where(child => !child.Equals(this)) : new List<DataMemberNode>();

  /// <summary>
  /// Walks from the parent up to the root and returns true as soon as any ancestor refers to the
  /// same source as this node.
  /// </summary>
  public bool HasAncestorWithSameSource()
  {
    var _parent = this.parent;
    while (_parent is not null)
    {
      if (this.RefersToSameSource(_parent))
        return true;
      _parent = _parent.parent;
    }
    return false;
  }

  protected abstract bool RefersToSameSource(DataMemberNode other);
}
