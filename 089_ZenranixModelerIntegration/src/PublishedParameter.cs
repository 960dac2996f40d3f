using System;
using System.Collections.Generic;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.Structures;
using Zenranix.Modeler.DataTypes;

namespace Zenranix.Modeler.Integration
{
  /// <summary>
  /// Metadata containing the configuration of a single parameter of a published operation.
  /// </summary>
  [ModelClass("WebServices", "PublishedParameterImpl", SdkName = "WebServices$PublishedParameter")]
  public sealed class PublishedParameter : DocumentObject<PublishedOperation>, IPublishedParameter
  {
    /// <summary>
    /// Default value for <see cref="EntityExposedName"/>.
    /// </summary>
    public const string DEFAULT_ENTITY_EXPOSED_NAME = "";

    /// <summary>
    /// Default value for <see cref="IsOptional"/>.
    /// </summary>
    public const bool DEFAULT_IS_OPTIONAL = false;

    /// <summary>
    /// Default value for <see cref="IsNillable"/>.
    /// </summary>
    public const bool DEFAULT_IS_NILLABLE = false;

    /// <summary>
    /// Default value for <see cref="EntityExposedItemName"/>.
    /// </summary>
    public const string DEFAULT_ENTITY_EXPOSED_ITEM_NAME = "";

    private readonly UndoAware<MicroflowParameterIdentifier> _parameterId;
    private readonly UndoAware<string> _entityExposedName;
    private readonly UndoAware<bool> _isOptional;
    private readonly UndoAware<bool> _isNillable;
    private readonly UndoAware<string> _entityExposedItemName;
    private readonly UndoAware<DataTypeStorage> _parameterType;
    private readonly UndoAware<IDataEntity> _dataEntity;

    private PublishedParameter(PublishedOperation container)
      : base(container)
    {
      // Starts with no parameter reference; the public constructor sets one straight away inside a
      // single undo step.
      _parameterId = new UndoAware<MicroflowParameterIdentifier>(this, null);
      _entityExposedName = new UndoAware<string>(this, DEFAULT_ENTITY_EXPOSED_NAME);
      _isOptional = new UndoAware<bool>(this, DEFAULT_IS_OPTIONAL);
      _isNillable = new UndoAware<bool>(this, DEFAULT_IS_NILLABLE);
      _entityExposedItemName = new UndoAware<string>(this, DEFAULT_ENTITY_EXPOSED_ITEM_NAME);
      // The type starts as void and the data entity as an empty entity, so Type and DataEntity are
      // never null before a parameter is linked.
      _parameterType = new UndoAware<DataTypeStorage>(this, new DataTypes.VoidType(this));
      _dataEntity = new UndoAware<IDataEntity>(this, new DataEntity(this));
    }

    /// <summary>
    /// Initializes a new instance of <see cref="PublishedParameter"/>.
    /// </summary>
    /// <param name="container">See <see cref="DocumentObject{TContainer}"/>.</param>
    /// <param name="parameterId">The identifier of the microflow it references and its settings are derived from.</param>
    public PublishedParameter(PublishedOperation container, MicroflowParameterIdentifier parameterId)
      : this(container)
    {
      // Setting the identifier and deriving type and names run as one step, so creating the
      // parameter leaves a single undo entry.
      UndoManager.JustDo(this, () =>
      {
        ParameterId = parameterId;
        // Must run after ParameterId is set, since the type and names are read from the resolved
        // microflow parameter.
        UpdateFromParameter();
      });
    }

    /// <summary>
    /// Gets the related <see cref="IMicroflowParameter"/>.
    /// </summary>
    public IMicroflowParameter Parameter => ParameterId.Resolve(this);

    #region Properties

    /// <summary>
    /// Gets or sets the <see cref="MicroflowParameterIdentifier"/> that this <see cref="PublishedParameter"/> refers to.
    /// <remarks>Note that the name and data member of this <see cref="PublishedParameter"/> corresponds to the specified microflow parameter.</remarks>
    /// </summary>
    [ModelProperty("MicroflowParameter", RetentionType.Transient, SdkName = "parameter", Optional = true)]
    public MicroflowParameterIdentifier ParameterId
    {
      get { return _parameterId.Value; }
      set { _parameterId.Value = value; }
    }

    /// <summary>
    /// Gets or sets the exposed name of the value of any <see cref="DataTypes.PrimitiveType"/> given by a <see cref="IMicroflowParameter"/>.
    /// </summary>
    [ModelProperty("ElementName", RetentionType.Transient, SdkName = "entityExposedName")]
    public string EntityExposedName
    {
      get { return _entityExposedName.Value; }
      set { _entityExposedName.Value = value; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the parameter is optional.
    /// </summary>
    [ModelProperty("IsOptional", RetentionType.Transient, SdkName = "isOptional")]
    public bool IsOptional
    {
      get { return _isOptional.Value; }
      set { _isOptional.Value = value; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the parameter is nillable.
    /// </summary>
    [ModelProperty("IsNillable", RetentionType.Transient, SdkName = "isNillable")]
    public bool IsNillable
    {
      get { return _isNillable.Value; }
      set { _isNillable.Value = value; }
    }

    /// <summary>
    /// Gets or sets the exposed name of an object in a list parameter.
    /// </summary>
    [ModelProperty("ObjectElementName", RetentionType.Transient, SdkName = "entityExposedItemName")]
    public string EntityExposedItemName
    {
      get { return _entityExposedItemName.Value; }
      set { _entityExposedItemName.Value = value; }
    }

    /// <summary>
    /// Gets or sets the type of the extracted parameter, as backend storage type. See also <see cref="Type"/>.
    /// </summary>
    [ModelProperty("ParameterType", RetentionType.Embedded, SdkName = "parameterType")]
    private DataTypeStorage ParameterTypeStorage
    {
      get { return _parameterType.Value; }
      set
      {
        if (value == null) throw new ArgumentNullException(nameof(value));
        _parameterType.Value = value;
        // The storage object is reparented to this parameter so it is stored and undone as part of
        // it.
        value.Container = this;
      }
    }

    /// <summary>
    /// Gets or sets the data entity being exposed by this parameter.
    /// </summary>
    [ModelProperty("DataEntity", RetentionType.Transient, SdkName = "dataEntity")]
    public IDataEntity DataEntity
    {
      get { return _dataEntity.Value; }
      set
      {
        if (value == null) throw new ArgumentNullException(nameof(value));
        _dataEntity.Value = value;
        // The new entity is reparented to this parameter; null is rejected so the exposed members
        // always have an owner.
        value.Container = this;
      }
    }

    #endregion

    #region Synchronizing with the Parameter

    private void UpdateFromParameter()
    {
      // Type is updated before names because the item name is taken from the new type's entity
      // when it is a list.
      UpdateDataType();
      UpdateNames();
    }

    private void UpdateDataType()
    {
      var messages = new List<string>();
      // Used when syncing at construction, where any change messages are discarded.
      UpdateDataType(messages);
    }

    /// <summary>
    /// Updates the dataType based on the microflow parameter, removing data members in case the type is not equal.
    /// In such case a message will be added to <paramref name="messages"/>.
    /// </summary>
    /// <param name="messages">The messages to add messages to.</param>
    public void UpdateDataType(IList<string> messages)
    {
      // Compared as strings, so only a change in the displayed type (for example from 'Integer' to
      // 'String') resets the data members.
      var oldValue = Type.ToString();

      // When the microflow parameter can no longer be resolved, the type falls back to void.
      Type = Parameter != null ? DataType.FromDataType(Parameter.Type) : DataType.Void;

      if (oldValue != Type.ToString())
      {
        // Existing member selections belong to the old type and are replaced, which loses any
        // custom selection.
        CreateNewDataMembers();
        messages.Add($"Parameter type has been changed from '{oldValue}' to '{Type}'.");
      }
    }

    /// <summary>
    /// Updates the names, based on the microflow parameter. The names are defaulted if needed.
    /// </summary>
    public void UpdateNames()
    {
      // Names are overwritten, not merged, so earlier custom exposed names are lost on every call.
      EntityExposedName = Parameter != null ? Parameter.Name : string.Empty;
      // A list exposes each item under its entity name; other types must keep this empty, which
      // Check enforces.
      EntityExposedItemName = Type.IsList ? Type.EntityId.Name : string.Empty;
    }

    #endregion

    #region data types

    /// <summary>
    /// Creates new data members, removing the data members first.
    /// </summary>
    private void CreateNewDataMembers()
    {
      // Cleared first so that a primitive or void type leaves no stale entity or members behind.
      this.DataEntity.EntityId = null;
      this.DataEntity.ChildMembers.Clear();

      if (!Type.IsObjectOrList)
      {
        return;
      }

      this.DataEntity.EntityId = Type.EntityId;

      var dataEntityNode = GetDataEntityNode();
      // The freshly built tree is checked and written back, so by default every member of the new
      // entity is exposed.
      dataEntityNode.CheckChildren();
      dataEntityNode.RefreshDataMember();
    }

    /// <summary>
    /// Gets data entity node from data entity.
    /// </summary>
    /// <returns>The newly created data entity node.</returns>
    public DataEntityNode GetDataEntityNode()
    {
      // The tree depends on the service's OptimizedXml setting, two containers up.
      var node = DataEntityNode.BuildTree(this.DataEntity, Container.Container.OptimizedXml);
      node.IsChecked = true;
      return node;
    }

    #endregion

    #region ICheckable implementation

    /// <inheritdoc />
    public void Check(IProblems problems)
    {
      // ParameterId.Name is used for the label so the message still names the parameter when it no
      // longer resolves.
      var parameterName = $"Parameter '{ParameterId.Name}'";
      if (Parameter == null)
      {
        problems.AddError(ProblemDescriptions.CE0321__DOES_NOT_EXIST_ANYMORE(parameterName)).At(this, parameterName);
        // The later checks need the resolved type, so a missing parameter reports only this error.
        return;
      }

      // A boolean cannot be marked optional here, so this combination is an error.
      if (Type.IsBoolean && IsOptional)
      {
        problems.AddError(ProblemDescriptions.CE0322__CANNOT_BE_OPTIONAL_AS_IT_OF_TYPE_BOOLEAN(parameterName)).At(this, parameterName);
      }

      if (Type.IsObjectOrList)
      {
        // The entity may have been deleted or renamed after the type was copied.
        if (Type.EntityId.Resolve(this) == null)
        {
          problems.AddError(ProblemDescriptions.CE0323__TYPE_OF_PARAMETER_MISSING_OR_RENAMED(Type.ToString())).At(this);
        }
      }

      if (Type.IsList)
      {
        var entityExposedItemNameResult = WsdlUtil.CheckExposedName($"object of parameter '{ParameterId.Name}'", EntityExposedItemName, "exposed name");
        problems.AddErrorIfFailed(entityExposedItemNameResult).At(this, parameterName);
      }
      else if (EntityExposedItemName != string.Empty)
      {
        // Non-list parameters must keep the item name empty, matching what UpdateNames sets.
        problems.AddError(ProblemDescriptions.CE0324__EXPOSED_ITEM_NAME_SHOULD_BE_EMPTY_AS_PARAMETER_NOT_OF_TYPE_LIST).At(this, parameterName);
      }
    }

    /// <inheritdoc />
    public override string ToString()
    {
      // ParameterId can be null only before the public constructor has set it.
      if (ParameterId == null)
      {
        return string.Empty;
      }

      return ParameterId.ToString();
    }
    #endregion

    #region ICallableDocumentParameter Members

    /// <summary>
    /// Gets or sets the data type of the parameter.
    /// </summary>
    public DataType Type
    {
      // Converted from storage on every read, so each call returns a new DataType value.
      get { return ParameterTypeStorage.ToDataType(); }
      // The current storage is passed in so it can be reused or replaced; the setter then
      // reparents the result.
      set { ParameterTypeStorage = DataTypes.DataTypeStorageUtil.FromDataType(ParameterTypeStorage, value); }
    }

    #endregion

    /// <inheritdoc />
    public void CollectUsages(AddUsageCallback addUsage)
    {
      addUsage(this, ParameterId, "Parameter");
    }
  }
}
