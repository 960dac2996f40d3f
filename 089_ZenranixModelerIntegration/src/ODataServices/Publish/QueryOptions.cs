/*
 * Model object owned by an entity set. It records whether the published set supports counting,
 * $top and $skip. Each flag lives in an UndoAware<bool> owned by this object and is exposed as a
 * model property.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ODataServices.Publish;

[ModelClass("ODataPublish", "QueryOptions", SdkName = "ODataPublish$QueryOptions", IndependentProperties = true)]
public sealed class QueryOptions : DocumentObject<EntitySet>
{
    private readonly UndoAware<bool> _countable;
    private readonly UndoAware<bool> _topSupported;
    private readonly UndoAware<bool> _skipSupported;
    
    /// <summary>
    /// All three defaults are true, so new query options allow counting, top and skip until a flag
    /// is switched off.
    /// </summary>
    public const bool DEFAULT_COUNTABLE = true;
    public const bool DEFAULT_TOP_SUPPORTED = true;
    public const bool DEFAULT_SKIP_SUPPORTED = true;

    public QueryOptions(EntitySet container) : base(container)
    {
        _countable = new UndoAware<bool>(this, DEFAULT_COUNTABLE);
        _topSupported = new UndoAware<bool>(this, DEFAULT_TOP_SUPPORTED);
        _skipSupported = new UndoAware<bool>(this, DEFAULT_SKIP_SUPPORTED);
    }
    
    [ModelProperty("Countable", RetentionType.Stateless, SdkName = "countable")]
    public bool Countable
    {
        get => _countable.Value;
        set => _countable.Value = value;
    }
    
    [ModelProperty("TopSupported", RetentionType.Stateless, SdkName = "topSupported")]
    public bool TopSupported
    {
        get => _topSupported.Value;
        set => _topSupported.Value = value;
    }

    [ModelProperty("SkipSupported", RetentionType.Stateless, SdkName = "skipSupported")]
    public bool SkipSupported
    {
        get => _skipSupported.Value;
        set => _skipSupported.Value = value;
    }
}
