/*
 * Stores a domain-model note's caption, location, width and export level, each in an UndoAware
 * wrapper owned by the annotation so edits go through the undo machinery. The public Width and
 * ExportLevel properties wrap private storage properties that carry the ModelProperty attributes.
 * Width is clamped to a minimum on assignment. ExportLevel is reported as Hidden unless the owning
 * module is protected.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using UsedImplicitlyAttribute = Zenranix.Common.UsedImplicitlyAttribute;
using Zenranix.Common;

namespace Zenranix.Modeler.DomainModels;

[ModelClass("DomainModels", "Annotation", SdkName = "DomainModels$Annotation")]
public sealed class Annotation : DocumentObject<IDomainModel>, IAnnotation
{
    /// <summary>
    /// Lower bound used only by the public Width setter; for example, assigning 50 stores 80, while
    /// assigning 300 stores 300.
    /// </summary>
    private const int MINIMUM_WIDTH = 80;

    public const string DEFAULT_CAPTION = "";
    public const int DEFAULT_WIDTH = 250;
    public const ExportLevel DEFAULT_EXPORT_LEVEL = ExportLevel.Hidden;

    private readonly UndoAware<string> _caption;
    private readonly UndoAware<Location> _location;
    private readonly UndoAware<int> _width;
    private readonly UndoAware<ExportLevel> _exportLevel;

    public Annotation(IDomainModel container, Location location) : base(container)
    {
        _caption = new UndoAware<string>(this, DEFAULT_CAPTION);
        // Location and width are the only fields created with purelyVisual set to true.
        _location = new UndoAware<Location>(this, location, purelyVisual: true);
        _width = new UndoAware<int>(this, DEFAULT_WIDTH, purelyVisual: true);
        _exportLevel = new UndoAware<ExportLevel>(this, ExportLevel.Hidden);
    }

    [UsedImplicitly]
    public Annotation(IDomainModel container) : this(container, Location.Empty) { }

    [ModelProperty("Caption", RetentionType.Storage, SdkName = "caption")]
    public string Caption
    {
        get => _caption.Value;
        set => _caption.Value = value;
    }

    [ModelProperty("Location", RetentionType.Storage, SdkName = "location", Mergeable = true)]
    public Location Location
    {
        get => _location.Value;
        set => _location.Value = value;
    }

    /// <summary>
    /// The raw stored value is not clamped here; only the public Width setter applies
    /// MINIMUM_WIDTH.
    /// </summary>
    [ModelProperty("Width", RetentionType.Storage, SdkName = "width", Mergeable = true)]
    private int WidthStorage
    {
        get => _width.Value;
        set => _width.Value = value;
    }

    public int Width
    {
        get => WidthStorage;
        set => WidthStorage = Math.Max(MINIMUM_WIDTH, value);
    }

    [ModelProperty("ExportLevel", RetentionType.Model, SdkName = "exportLevel")]
    private ExportLevel ExportLevelStorage
    {
        get => _exportLevel.Value;
        set => _exportLevel.Value = value;
    }

    public ExportLevel ExportLevel
    {
        get
        {
            // When there is no module, or its setting is anything but Protected, Hidden is
            // reported whatever is stored. The stored value is kept and shows again once the
            // module becomes protected.
            if (GetModule()?.ModuleSettings.ExportLevel != ModuleExportLevel.Protected) return ExportLevel.Hidden;
            return ExportLevelStorage;
        }
        set => ExportLevelStorage = value;
    }

    public override string GetHelpPageName() => "annotations";
}
