/*
 * Represents one entry of an Enumeration: a name, a translatable caption Text, an optional image
 * and an optional link to a remote value. Its export level is read from the parent enumeration,
 * and the setter can only raise a hidden parent to API. Check validates the name with a config
 * that allows empty names and warns on an empty caption. In protected modules, it also requires
 * that an API value's image lies in a public collection. The explicit IHasUsages implementation
 * reports the image's parent as well as the image.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.ProtectedModules;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using UsedImplicitlyAttribute = Zenranix.Common.UsedImplicitlyAttribute;
using Zenranix.Common;

namespace Zenranix.Modeler.Enumerations;

[SelectableElement]
[ModelClass("Enumerations", "EnumerationValue", SdkName = "Enumerations$EnumerationValue")]
public sealed class EnumerationValue : DocumentObject<Enumeration>, IEnumerationValue, IHasUsages
{
    /// <summary>
    /// Passed to ProblemsUtil.CheckName, so an empty name is not rejected by the name rules.
    /// </summary>
    private static readonly NameConfig nameConfig = NameConfig.AllowEmptyConfig;
    public const string DEFAULT_NAME = "";

    private string name;
    private Text captionText;
    private readonly UndoAware<ImageIdentifier?> _imageId;
    private readonly UndoAware<RemoteEnumerationValue?> _remoteValue;

    public EnumerationValue(Enumeration container, string name, string caption, string languageCode)
        : this(container, name)
    {
        // The private constructor first creates an empty Text; the caption for the given language
        // is then written inside UndoManager.JustDo.
        UndoManager.JustDo(this, delegate { captionText.Set(languageCode, caption); });
    }

    [UsedImplicitly]
    private EnumerationValue(Enumeration container)
        : this(container, "")
    {
    }

    private EnumerationValue(Enumeration container, string name)
        : base(container)
    {
        this.name = name;
        captionText = new Text(this);
        _imageId = new UndoAware<ImageIdentifier?>(this, null);
        _remoteValue = new UndoAware<RemoteEnumerationValue?>(this, null);
    }

    [ModelProperty("Name", RetentionType.Storage, SdkName = "name", IsPublic = true)]
    public string Name
    {
        get => name;
        set => name = value;
    }

    public string Caption
    {
        // The getter escapes line endings but the setter stores the raw text, so a multi-line
        // caption reads back in escaped form.
        get => StringUtil.EscapeLineEndings(captionText.CurrentText);
        set => captionText.CurrentText = value;
    }

    [ModelProperty("Caption", RetentionType.Storage, SdkName = "caption")]
    public Text CaptionText
    {
        get => captionText;
        private set
        {
            // Rejecting null keeps captionText non-null for Caption, CollectTexts and Check; an
            // accepted Text is re-parented to this value.
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            captionText = value;
            value.Container = this;
        }
    }

    [ModelProperty("Image", RetentionType.Storage, SdkName = "image", Optional = true)]
    public ImageIdentifier? ImageId
    {
        get => _imageId.Value;
        set => _imageId.Value = value;
    }

    public static NameConfig NameConfig => nameConfig;

    public MxImage? Image => ImageId.Resolve(this);
    
    [ModelProperty("RemoteValue", RetentionType.Storage, SdkName = "remoteValue", Optional = true)]
    public RemoteEnumerationValue? RemoteValue
    {
        get => _remoteValue.Value;
        set
        {
            _remoteValue.Value = value;
            if (value != null) value.Container = this;
        }
    }

    public ExportLevel ExportLevel
    {
        get => Container.ExportLevel;
        set
        {
            // Only API is acted on. If the parent is Hidden, it is raised to API for every value
            // of the enumeration. Any other assignment, such as Hidden, is ignored, so a value
            // cannot lower the level.
            if (value == ExportLevel.API)
            {
                if (Container?.ExportLevel == ExportLevel.Hidden)
                {
                    Container.ExportLevel = value;
                }
            }
        }
    }

    [Browsable(false)]
    public EnumerationValueIdentifier Identifier => new(Container.Identifier, Name);

    Identifier IIdentifiable.Identifier => Identifier;

    public override string ToString()
    {
        return name;
    }

    public string ToExpressionString()
    {
        // Gives the enumeration identifier's string form, a dot and the name, for example the
        // identifier text followed by ".Red".
        return Container.Identifier + "." + Name;
    }

    public void CollectUsages(AddUsageCallback addUsage)
    {
        // Reports only the image, possibly null, under the property name "Image".
        addUsage(this, ImageId, "Image", null, null, true, false);
    }

    public void CollectTexts(TextOccurrences occurrences)
    {
        if (CaptionText != null)
        {
            occurrences.AddOccurrence(this, CaptionText);
        }
    }

    internal void Check(IProblems problems)
    {
        ProblemsUtil.CheckName(problems, nameConfig, this, Name);
        CaptionText.WarningIfEmpty(problems, this, "Caption", "Empty enumeration value caption");
        // The public-target checks run only when the module setting is Protected.
        if (GetModule().ModuleSettings.ExportLevel == ModuleExportLevel.Protected)
        {
            CheckProtectedModuleRequirements(problems);
        }
    }

    private void CheckProtectedModuleRequirements(IProblems problems)
    {
        // Runs only when the parent is exported as API and an image is set; it resolves the image
        // and checks that the collection holding it is public.
        if (Container.ExportLevel == ExportLevel.API && ImageId != null)
        {
            MxImageCollection? imageCollection = ImageId.Resolve(this).Container;
            ProtectedModuleCheckUtil.CheckTargetIsPublic(problems, this, imageCollection);
        }
    }

    void IHasUsages.CollectUsages(AddUsageCallback addUsage)
    {
        CollectUsages(addUsage);
        // Adds the image's ParentId on top of the public CollectUsages, so callers through
        // IHasUsages see both the image and its parent.
        addUsage(this, ImageId?.ParentId, "Image");
    }

    public override string GetHelpPageName() => "enumerations";
}
