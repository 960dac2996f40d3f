/*
 * Abstract base for a document-stored data member. It keeps four undo-tracked settings (exposed
 * name, optional, nillable, key), each starting from its DEFAULT_ constant. It finds the published
 * parameter, operation or resource it belongs to by walking up its chain of containers. Subclasses
 * supply the data type, identifier, comparison, problem checking and icon.
 */
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.ModelSDK.Structures;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration;

[ModelClass("WebServices", "DataMemberImpl", SdkName = "WebServices$DataMember")]
public abstract class DataMember : DocumentObject<IDocumentObject>, IDataMember
{
  public const string DEFAULT_EXPOSED_NAME = "";
  public const bool DEFAULT_IS_OPTIONAL = false;
  public const bool DEFAULT_IS_NILLABLE = false;
  public const bool DEFAULT_IS_KEY = false;

  public abstract DataType DataType { get; }
  public abstract Identifier DataMemberId { get; }
  /// <summary>
  /// True when the container chain reaches a published parameter. A published operation met first
  /// stops the walk with null, so members placed directly under an operation are not parameters.
  /// </summary>
  public bool IsParameter => GetPublishedParameter() != null;
  /// <summary>
  /// The == true comparison turns a missing operation, which gives a null result, into false.
  /// </summary>
  public bool OptimizedXml => GetPublishedOperation()?.Container.OptimizedXml == true;
  public virtual string GetExposedName() => ExposedName;
  public virtual bool RefreshExposedNames() => false;

  /// <summary>
  /// Each UndoAware field is created in the constructor with this object as owner, so property
  /// writes go through the undo wrapper rather than a plain field.
  /// </summary>
  private readonly UndoAware<string> _exposedName;

  [ModelProperty("ElementName", RetentionType.LegacyAndCurrent, SdkName = "exposedName")]
  public string ExposedName {
    get => _exposedName.Value;
    set => _exposedName.Value = value;
  }

  private readonly UndoAware<bool> _isOptional;

  [ModelProperty("IsOptional", RetentionType.LegacyAndCurrent, SdkName = "isOptional")]
  public bool IsOptional {
    get => _isOptional.Value;
    set => _isOptional.Value = value;
  }

  private readonly UndoAware<bool> _isNillable;

  [ModelProperty("IsNillable", RetentionType.LegacyAndCurrent, SdkName = "isNillable")]
  public bool IsNillable {
    get => _isNillable.Value;
    set => _isNillable.Value = value;
  }

  private readonly UndoAware<bool> _isKey;

  [ModelProperty("IsKey", RetentionType.LegacyAndCurrent, SdkName = "isKey")]
  public bool IsKey {
    get => _isKey.Value;
    set => _isKey.Value = value;
  }

  /// <summary>
  /// Checks the direct container first, then recurses through nested data members. A
  /// PublishedOperation container ends the search with null, and any other container type also
  /// yields null.
  /// </summary>
  public IPublishedParameter GetPublishedParameter() => Container as IPublishedParameter ??
                                                       (Container is PublishedOperation ? null : (Container as IDataMember)?.GetPublishedParameter());

  /// <summary>
  /// The operation is either the direct container, the container of a parameter that holds this
  /// member, or whatever an enclosing data member finds recursively.
  /// </summary>
  public PublishedOperation GetPublishedOperation() => Container as PublishedOperation ??
                                                      (Container as IPublishedParameter)?.Container ?? (Container as IDataMember)?.GetPublishedOperation();

  /// <summary>
  /// Unlike the parameter lookup, this walk does not stop at a published operation.
  /// </summary>
  public IPublishedResource GetPublishedResource() => Container as IPublishedResource ?? (Container as IDataMember)?.GetPublishedResource();

  public override string DebuggerDisplay => GetExposedName();
  public virtual string DisplayName  => DataMemberId.ToString();
  public virtual string DisplayType => DataType.ToString();
  public virtual string WarningMessage => string.Empty;
  public virtual bool IsSortable { get; }
  public virtual bool IsFilterable { get; }

  /// <summary>
  /// Marked as legacy but deprecated, and its value always comes from GetIsWritable, which returns
  /// false.
  /// </summary>
  [ModelProperty("IsWritable", RetentionType.LegacyButDeprecated, SdkName = "isWritable")]
  private bool IsWritable => GetIsWritable();
  string IDataMember.Summary { get => string.Empty; }
  string IDataMember.Description { get => string.Empty; }

  private bool GetIsWritable() => false;
  public abstract bool Compare(IDataMember otherDataMember);
  public abstract void Check(IProblems problems);
  public abstract Image EtoImage { get; }

  /// <summary>
  /// The undo wrappers are built here, so a subclass constructor can read the properties after base
  /// construction and get the defaults.
  /// </summary>
  protected DataMember(IDocumentObject container) : base(container)
  {
    _exposedName = new UndoAware<string>(this, DEFAULT_EXPOSED_NAME);
    _isOptional = new UndoAware<bool>(this, DEFAULT_IS_OPTIONAL);
    _isNillable = new UndoAware<bool>(this, DEFAULT_IS_NILLABLE);
    _isKey = new UndoAware<bool>(this, DEFAULT_IS_KEY);
  }
}
