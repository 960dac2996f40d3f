/*
 * Exposes each named icon as a group of static Image properties plus, for most groups, a method
 * that picks one variant by IconSize, for a theming layer that the SupportedOSPlatform attribute
 * marks as Windows-only. Every property getter returns the Value of its matching lazy_ field and
 * does nothing else, so any cost of building an image lies in that field, not in the getter. Each
 * XWithSize method switches over five IconSize members and returns the same icon's matching
 * property, with Default mapped to the unsuffixed property; any other value throws
 * NotSupportedException. The _Raw and _DarkModeAware properties are reached only by reading them
 * directly, and no call order is required.
 */
namespace Zenranix.Modeler.Theming
{
    using global::System.Drawing;
    using global::System.Runtime.Versioning;

    [SupportedOSPlatform("windows")]
    public partial class Icons
    {
        /// <summary>
        /// Picks a DoNothing image by size. Half gives DoNothing_Half, Default gives the plain
        /// DoNothing property, Unscaled gives DoNothing_Unscaled, OneAndAHalf gives
        /// DoNothing_OneAndAHalf and Double gives DoNothing_Double. Each branch reads a property,
        /// so the work here is only the switch plus that property's read of its lazy_ field.
        /// </summary>
        public static Image DoNothingWithSize(IconSize iconSize)
        {
            // The switch has no default branch, so a value that matches none of the five cases
            // falls through to the throw below; the method never returns null for an unknown size.
            switch (iconSize)
            {
                case IconSize.Half:
                    return DoNothing_Half;
                // Default maps to the unsuffixed property, not to any _Raw or _DarkModeAware
                // variant.
                case IconSize.Default:
                    return DoNothing;
                case IconSize.Unscaled:
                    return DoNothing_Unscaled;
                case IconSize.OneAndAHalf:
                    return DoNothing_OneAndAHalf;
                case IconSize.Double:
                    return DoNothing_Double;
            }

            // Reached only for an IconSize value outside the five cases, for example an integer
            // cast to IconSize that names none of them. The interpolated message carries the
            // method name and the value as the enum formats it. A new IconSize member would also
            // end here until a case is added for it.
            throw new System.NotSupportedException($"DoNothingWithSize does not support size {iconSize}");
        }
        /// <summary>
        /// The dark-mode-aware DoNothing image comes entirely from
        /// lazy_DoNothing_DarkModeAware.Value. DoNothingWithSize never returns it, so a caller must
        /// read this property directly.
        /// </summary>
        public static Image DoNothing_DarkModeAware
        {
            get { return lazy_DoNothing_DarkModeAware.Value; }
        }
        /// <summary>
        /// Down_Raw returns lazy_Down_Raw.Value unchanged. DownWithSize never hands out this
        /// variant, not even for Default.
        /// </summary>
        public static Image Down_Raw
        {
            get { return lazy_Down_Raw.Value; }
        }
        /// <summary>
        /// The unsuffixed Down is the image DownWithSize returns for IconSize.Default.
        /// </summary>
        public static Image Down
        {
            get { return lazy_Down.Value; }
        }
        /// <summary>
        /// DownWithSize returns Down_Unscaled for IconSize.Unscaled. It reads its own field,
        /// separate from the one behind Down, even though Default and Unscaled both sound like a
        /// base size.
        /// </summary>
        public static Image Down_Unscaled
        {
            get { return lazy_Down_Unscaled.Value; }
        }
        public static Image Down_Half
        {
            get { return lazy_Down_Half.Value; }
        }
        public static Image Down_OneAndAHalf
        {
            get { return lazy_Down_OneAndAHalf.Value; }
        }
        public static Image Down_Double
        {
            get { return lazy_Down_Double.Value; }
        }
        /// <summary>
        /// Traced example: DownWithSize(IconSize.OneAndAHalf) matches the fourth case and returns
        /// Down_OneAndAHalf, which returns lazy_Down_OneAndAHalf.Value. No resizing happens in this
        /// method, because each size already has its own property.
        /// </summary>
        public static Image DownWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Down_Half;
                case IconSize.Default:
                    return Down;
                case IconSize.Unscaled:
                    return Down_Unscaled;
                case IconSize.OneAndAHalf:
                    return Down_OneAndAHalf;
                case IconSize.Double:
                    return Down_Double;
            }

            // Interpolation puts DownWithSize and the rejected value into the message. Throwing is
            // the only way out for an unmatched size.
            throw new System.NotSupportedException($"DownWithSize does not support size {iconSize}");
        }
        /// <summary>
        /// Like the other _DarkModeAware getters, this one reads only its own lazy_ field and does
        /// not depend on the size variants or on DownWithSize.
        /// </summary>
        public static Image Down_DarkModeAware
        {
            get { return lazy_Down_DarkModeAware.Value; }
        }
        /// <summary>
        /// Dragger_Raw reads lazy_Dragger_Raw. No case in DraggerWithSize refers to it.
        /// </summary>
        public static Image Dragger_Raw
        {
            get { return lazy_Dragger_Raw.Value; }
        }
        public static Image Dragger
        {
            get { return lazy_Dragger.Value; }
        }
        public static Image Dragger_Unscaled
        {
            get { return lazy_Dragger_Unscaled.Value; }
        }
        public static Image Dragger_Half
        {
            get { return lazy_Dragger_Half.Value; }
        }
        public static Image Dragger_OneAndAHalf
        {
            get { return lazy_Dragger_OneAndAHalf.Value; }
        }
        public static Image Dragger_Double
        {
            get { return lazy_Dragger_Double.Value; }
        }
        /// <summary>
        /// Matching is by case label, not by the numeric order of IconSize, so reordering the
        /// enum's members and recompiling still returns the same Dragger variant for each name. For
        /// example, Double always gives Dragger_Double.
        /// </summary>
        public static Image DraggerWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Dragger_Half;
                case IconSize.Default:
                    return Dragger;
                case IconSize.Unscaled:
                    return Dragger_Unscaled;
                case IconSize.OneAndAHalf:
                    return Dragger_OneAndAHalf;
                case IconSize.Double:
                    return Dragger_Double;
            }

            // Any IconSize value that none of the five labels above matches ends here with a
            // NotSupportedException naming DraggerWithSize.
            throw new System.NotSupportedException($"DraggerWithSize does not support size {iconSize}");
        }
        /// <summary>
        /// The Dragger dark-mode variant stays outside the size mapping. Its only source is
        /// lazy_Dragger_DarkModeAware.
        /// </summary>
        public static Image Dragger_DarkModeAware
        {
            get { return lazy_Dragger_DarkModeAware.Value; }
        }
        /// <summary>
        /// DragHandle_Raw is the unmapped raw DragHandle image. Only direct reads reach it.
        /// </summary>
        public static Image DragHandle_Raw
        {
            get { return lazy_DragHandle_Raw.Value; }
        }
        public static Image DragHandle
        {
            get { return lazy_DragHandle.Value; }
        }
        public static Image DragHandle_Unscaled
        {
            get { return lazy_DragHandle_Unscaled.Value; }
        }
        public static Image DragHandle_Half
        {
            get { return lazy_DragHandle_Half.Value; }
        }
        public static Image DragHandle_OneAndAHalf
        {
            get { return lazy_DragHandle_OneAndAHalf.Value; }
        }
        public static Image DragHandle_Double
        {
            get { return lazy_DragHandle_Double.Value; }
        }
        /// <summary>
        /// DragHandleWithSize(IconSize.Half) returns DragHandle_Half. The switch runs again on
        /// every call, and lazy_DragHandle_Half decides whether repeated calls give back the same
        /// Image object, not this method.
        /// </summary>
        public static Image DragHandleWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return DragHandle_Half;
                case IconSize.Default:
                    return DragHandle;
                case IconSize.Unscaled:
                    return DragHandle_Unscaled;
                case IconSize.OneAndAHalf:
                    return DragHandle_OneAndAHalf;
                case IconSize.Double:
                    return DragHandle_Double;
            }

            // The rejected size shows up in the message, which helps trace a caller that passed a
            // value cast from an integer.
            throw new System.NotSupportedException($"DragHandleWithSize does not support size {iconSize}");
        }
        /// <summary>
        /// DragHandle's dark-mode-aware image is read straight from its lazy_ field, with no size
        /// selection.
        /// </summary>
        public static Image DragHandle_DarkModeAware
        {
            get { return lazy_DragHandle_DarkModeAware.Value; }
        }
        /// <summary>
        /// DropDown_Raw reads lazy_DropDown_Raw. It is separate from the DropDownButton and
        /// DropdownMenu groups below, which have their own fields.
        /// </summary>
        public static Image DropDown_Raw
        {
            get { return lazy_DropDown_Raw.Value; }
        }
        public static Image DropDown
        {
            get { return lazy_DropDown.Value; }
        }
        public static Image DropDown_Unscaled
        {
            get { return lazy_DropDown_Unscaled.Value; }
        }
        public static Image DropDown_Half
        {
            get { return lazy_DropDown_Half.Value; }
        }
        public static Image DropDown_OneAndAHalf
        {
            get { return lazy_DropDown_OneAndAHalf.Value; }
        }
        public static Image DropDown_Double
        {
            get { return lazy_DropDown_Double.Value; }
        }
        /// <summary>
        /// This follows the same five-way mapping as the other WithSize methods. For example,
        /// IconSize.Unscaled returns DropDown_Unscaled and IconSize.Default returns DropDown.
        /// </summary>
        public static Image DropDownWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return DropDown_Half;
                case IconSize.Default:
                    return DropDown;
                case IconSize.Unscaled:
                    return DropDown_Unscaled;
                case IconSize.OneAndAHalf:
                    return DropDown_OneAndAHalf;
                case IconSize.Double:
                    return DropDown_Double;
            }

            // A size outside the five cases throws instead of falling back to DropDown.
            throw new System.NotSupportedException($"DropDownWithSize does not support size {iconSize}");
        }
        /// <summary>
        /// The DropDown dark-mode image is read directly. DropDownWithSize never selects it.
        /// </summary>
        public static Image DropDown_DarkModeAware
        {
            get { return lazy_DropDown_DarkModeAware.Value; }
        }
        /// <summary>
        /// DropDownButton is its own icon group. Its Raw variant reads lazy_DropDownButton_Raw and
        /// is not returned by DropDownButtonWithSize.
        /// </summary>
        public static Image DropDownButton_Raw
        {
            get { return lazy_DropDownButton_Raw.Value; }
        }
        public static Image DropDownButton
        {
            get { return lazy_DropDownButton.Value; }
        }
        public static Image DropDownButton_Unscaled
        {
            get { return lazy_DropDownButton_Unscaled.Value; }
        }
        public static Image DropDownButton_Half
        {
            get { return lazy_DropDownButton_Half.Value; }
        }
        public static Image DropDownButton_OneAndAHalf
        {
            get { return lazy_DropDownButton_OneAndAHalf.Value; }
        }
        public static Image DropDownButton_Double
        {
            get { return lazy_DropDownButton_Double.Value; }
        }
        /// <summary>
        /// Traced example: DropDownButtonWithSize(IconSize.Double) hits the last case and returns
        /// DropDownButton_Double, which yields lazy_DropDownButton_Double.Value.
        /// </summary>
        public static Image DropDownButtonWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return DropDownButton_Half;
                case IconSize.Default:
                    return DropDownButton;
                case IconSize.Unscaled:
                    return DropDownButton_Unscaled;
                case IconSize.OneAndAHalf:
                    return DropDownButton_OneAndAHalf;
                case IconSize.Double:
                    return DropDownButton_Double;
            }

            // The message names DropDownButtonWithSize, which keeps it apart from the similarly
            // named DropDownWithSize when a stack trace is read.
            throw new System.NotSupportedException($"DropDownButtonWithSize does not support size {iconSize}");
        }
        /// <summary>
        /// DropDownButton's dark-mode-aware image depends only on
        /// lazy_DropDownButton_DarkModeAware.
        /// </summary>
        public static Image DropDownButton_DarkModeAware
        {
            get { return lazy_DropDownButton_DarkModeAware.Value; }
        }
        /// <summary>
        /// DropdownMenu, spelled with a lower-case d, is a separate group from DropDown and
        /// DropDownButton. Its Raw variant reads lazy_DropdownMenu_Raw.
        /// </summary>
        public static Image DropdownMenu_Raw
        {
            get { return lazy_DropdownMenu_Raw.Value; }
        }
        /// <summary>
        /// The unsuffixed DropdownMenu is what DropdownMenuWithSize returns for IconSize.Default.
        /// </summary>
        public static Image DropdownMenu
        {
            get { return lazy_DropdownMenu.Value; }
        }
        public static Image DropdownMenu_Unscaled
        {
            get { return lazy_DropdownMenu_Unscaled.Value; }
        }
        public static Image DropdownMenu_Half
        {
            get { return lazy_DropdownMenu_Half.Value; }
        }
        public static Image DropdownMenu_OneAndAHalf
        {
            get { return lazy_DropdownMenu_OneAndAHalf.Value; }
        }
        public static Image DropdownMenu_Double
        {
            get { return lazy_DropdownMenu_Double.Value; }
        }
        /// <summary>
        /// The mapping is the same as in the DropDown methods, but every branch returns a
        /// DropdownMenu property, so confusing the two spellings in a caller changes which icon
        /// appears.
        /// </summary>
        public static Image DropdownMenuWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return DropdownMenu_Half;
                case IconSize.Default:
                    return DropdownMenu;
                case IconSize.Unscaled:
                    return DropdownMenu_Unscaled;
                case IconSize.OneAndAHalf:
                    return DropdownMenu_OneAndAHalf;
                case IconSize.Double:
                    return DropdownMenu_Double;
            }

            // An IconSize value that none of the five cases matches throws NotSupportedException
            // naming DropdownMenuWithSize.
            throw new System.NotSupportedException($"DropdownMenuWithSize does not support size {iconSize}");
        }
        /// <summary>
        /// This dark-mode image for DropdownMenu is reachable only through this property.
        /// </summary>
        public static Image DropdownMenu_DarkModeAware
        {
            get { return lazy_DropdownMenu_DarkModeAware.Value; }
        }
        /// <summary>
        /// Duplicate_Raw returns lazy_Duplicate_Raw.Value, and no size case uses it.
        /// </summary>
        public static Image Duplicate_Raw
        {
            get { return lazy_Duplicate_Raw.Value; }
        }
        public static Image Duplicate
        {
            get { return lazy_Duplicate.Value; }
        }
        public static Image Duplicate_Unscaled
        {
            get { return lazy_Duplicate_Unscaled.Value; }
        }
        public static Image Duplicate_Half
        {
            get { return lazy_Duplicate_Half.Value; }
        }
        public static Image Duplicate_OneAndAHalf
        {
            get { return lazy_Duplicate_OneAndAHalf.Value; }
        }
        public static Image Duplicate_Double
        {
            get { return lazy_Duplicate_Double.Value; }
        }
        /// <summary>
        /// DuplicateWithSize(IconSize.Half) returns Duplicate_Half, and IconSize.OneAndAHalf
        /// returns Duplicate_OneAndAHalf. Each case reads a different lazy_ field.
        /// </summary>
        public static Image DuplicateWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Duplicate_Half;
                case IconSize.Default:
                    return Duplicate;
                case IconSize.Unscaled:
                    return Duplicate_Unscaled;
                case IconSize.OneAndAHalf:
                    return Duplicate_OneAndAHalf;
                case IconSize.Double:
                    return Duplicate_Double;
            }

            // There is no fallback to the unsuffixed Duplicate for an unknown size. The method
            // throws instead.
            throw new System.NotSupportedException($"DuplicateWithSize does not support size {iconSize}");
        }
        /// <summary>
        /// The Duplicate dark-mode variant reads its own field and is not part of the size mapping.
        /// </summary>
        public static Image Duplicate_DarkModeAware
        {
            get { return lazy_Duplicate_DarkModeAware.Value; }
        }
        /// <summary>
        /// DynamicImageViewer_Raw reads lazy_DynamicImageViewer_Raw. Only direct reads reach it.
        /// </summary>
        public static Image DynamicImageViewer_Raw
        {
            get { return lazy_DynamicImageViewer_Raw.Value; }
        }
        public static Image DynamicImageViewer
        {
            get { return lazy_DynamicImageViewer.Value; }
        }
        public static Image DynamicImageViewer_Unscaled
        {
            get { return lazy_DynamicImageViewer_Unscaled.Value; }
        }
        public static Image DynamicImageViewer_Half
        {
            get { return lazy_DynamicImageViewer_Half.Value; }
        }
        public static Image DynamicImageViewer_OneAndAHalf
        {
            get { return lazy_DynamicImageViewer_OneAndAHalf.Value; }
        }
        public static Image DynamicImageViewer_Double
        {
            get { return lazy_DynamicImageViewer_Double.Value; }
        }
        /// <summary>
        /// The five cases cover Half, Default, Unscaled, OneAndAHalf and Double. For example,
        /// Default returns the unsuffixed DynamicImageViewer property.
        /// </summary>
        public static Image DynamicImageViewerWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return DynamicImageViewer_Half;
                case IconSize.Default:
                    return DynamicImageViewer;
                case IconSize.Unscaled:
                    return DynamicImageViewer_Unscaled;
                case IconSize.OneAndAHalf:
                    return DynamicImageViewer_OneAndAHalf;
                case IconSize.Double:
                    return DynamicImageViewer_Double;
            }

            // Any other IconSize value throws with the method name and the value in the message.
            throw new System.NotSupportedException($"DynamicImageViewerWithSize does not support size {iconSize}");
        }
        /// <summary>
        /// The dark-mode-aware DynamicImageViewer image is read straight from its lazy_ field.
        /// </summary>
        public static Image DynamicImageViewer_DarkModeAware
        {
            get { return lazy_DynamicImageViewer_DarkModeAware.Value; }
        }
        /// <summary>
        /// DynamicLabel_Raw is the raw DynamicLabel image, outside the size mapping.
        /// </summary>
        public static Image DynamicLabel_Raw
        {
            get { return lazy_DynamicLabel_Raw.Value; }
        }
        public static Image DynamicLabel
        {
            get { return lazy_DynamicLabel.Value; }
        }
        public static Image DynamicLabel_Unscaled
        {
            get { return lazy_DynamicLabel_Unscaled.Value; }
        }
        public static Image DynamicLabel_Half
        {
            get { return lazy_DynamicLabel_Half.Value; }
        }
        public static Image DynamicLabel_OneAndAHalf
        {
            get { return lazy_DynamicLabel_OneAndAHalf.Value; }
        }
        public static Image DynamicLabel_Double
        {
            get { return lazy_DynamicLabel_Double.Value; }
        }
        /// <summary>
        /// DynamicLabelWithSize(IconSize.Unscaled) returns DynamicLabel_Unscaled, whose getter
        /// yields lazy_DynamicLabel_Unscaled.Value.
        /// </summary>
        public static Image DynamicLabelWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return DynamicLabel_Half;
                case IconSize.Default:
                    return DynamicLabel;
                case IconSize.Unscaled:
                    return DynamicLabel_Unscaled;
                case IconSize.OneAndAHalf:
                    return DynamicLabel_OneAndAHalf;
                case IconSize.Double:
                    return DynamicLabel_Double;
            }

            // Unmatched sizes end here. Returning a default image in place of this throw would
            // hide a bad IconSize value from callers.
            throw new System.NotSupportedException($"DynamicLabelWithSize does not support size {iconSize}");
        }
        /// <summary>
        /// The DynamicLabel dark-mode image reads only its own field.
        /// </summary>
        public static Image DynamicLabel_DarkModeAware
        {
            get { return lazy_DynamicLabel_DarkModeAware.Value; }
        }
        /// <summary>
        /// Edit_Raw reads lazy_Edit_Raw. It is a separate group from EntitiesEdit further down,
        /// which has its own fields.
        /// </summary>
        public static Image Edit_Raw
        {
            get { return lazy_Edit_Raw.Value; }
        }
        public static Image Edit
        {
            get { return lazy_Edit.Value; }
        }
        public static Image Edit_Unscaled
        {
            get { return lazy_Edit_Unscaled.Value; }
        }
        public static Image Edit_Half
        {
            get { return lazy_Edit_Half.Value; }
        }
        public static Image Edit_OneAndAHalf
        {
            get { return lazy_Edit_OneAndAHalf.Value; }
        }
        public static Image Edit_Double
        {
            get { return lazy_Edit_Double.Value; }
        }
        /// <summary>
        /// EditWithSize(IconSize.Double) returns Edit_Double, and IconSize.Half returns Edit_Half.
        /// </summary>
        public static Image EditWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Edit_Half;
                case IconSize.Default:
                    return Edit;
                case IconSize.Unscaled:
                    return Edit_Unscaled;
                case IconSize.OneAndAHalf:
                    return Edit_OneAndAHalf;
                case IconSize.Double:
                    return Edit_Double;
            }

            // The message names EditWithSize, not EntitiesEditWithSize, so the two similar icons
            // can be told apart when this throws.
            throw new System.NotSupportedException($"EditWithSize does not support size {iconSize}");
        }
        /// <summary>
        /// The Edit dark-mode image is reached only through this property.
        /// </summary>
        public static Image Edit_DarkModeAware
        {
            get { return lazy_Edit_DarkModeAware.Value; }
        }
        /// <summary>
        /// Entities_Raw reads lazy_Entities_Raw. The Entities group is distinct from the singular
        /// Entity group below and from the EntitiesX groups that follow.
        /// </summary>
        public static Image Entities_Raw
        {
            get { return lazy_Entities_Raw.Value; }
        }
        public static Image Entities
        {
            get { return lazy_Entities.Value; }
        }
        public static Image Entities_Unscaled
        {
            get { return lazy_Entities_Unscaled.Value; }
        }
        public static Image Entities_Half
        {
            get { return lazy_Entities_Half.Value; }
        }
        public static Image Entities_OneAndAHalf
        {
            get { return lazy_Entities_OneAndAHalf.Value; }
        }
        public static Image Entities_Double
        {
            get { return lazy_Entities_Double.Value; }
        }
        /// <summary>
        /// EntitiesWithSize(IconSize.OneAndAHalf) returns Entities_OneAndAHalf. No case returns an
        /// image from the EntitiesDelete, EntitiesEdit or other prefixed groups.
        /// </summary>
        public static Image EntitiesWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Entities_Half;
                case IconSize.Default:
                    return Entities;
                case IconSize.Unscaled:
                    return Entities_Unscaled;
                case IconSize.OneAndAHalf:
                    return Entities_OneAndAHalf;
                case IconSize.Double:
                    return Entities_Double;
            }

            // A size that none of the five labels matches throws NotSupportedException naming
            // EntitiesWithSize.
            throw new System.NotSupportedException($"EntitiesWithSize does not support size {iconSize}");
        }
        /// <summary>
        /// The Entities dark-mode variant reads only lazy_Entities_DarkModeAware.
        /// </summary>
        public static Image Entities_DarkModeAware
        {
            get { return lazy_Entities_DarkModeAware.Value; }
        }
        /// <summary>
        /// EntitiesDelete_Raw returns the raw EntitiesDelete image, which no size case selects.
        /// </summary>
        public static Image EntitiesDelete_Raw
        {
            get { return lazy_EntitiesDelete_Raw.Value; }
        }
        public static Image EntitiesDelete
        {
            get { return lazy_EntitiesDelete.Value; }
        }
        public static Image EntitiesDelete_Unscaled
        {
            get { return lazy_EntitiesDelete_Unscaled.Value; }
        }
        public static Image EntitiesDelete_Half
        {
            get { return lazy_EntitiesDelete_Half.Value; }
        }
        public static Image EntitiesDelete_OneAndAHalf
        {
            get { return lazy_EntitiesDelete_OneAndAHalf.Value; }
        }
        public static Image EntitiesDelete_Double
        {
            get { return lazy_EntitiesDelete_Double.Value; }
        }
        /// <summary>
        /// EntitiesDeleteWithSize(IconSize.Default) returns the unsuffixed EntitiesDelete property,
        /// not EntitiesDelete_Raw.
        /// </summary>
        public static Image EntitiesDeleteWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return EntitiesDelete_Half;
                case IconSize.Default:
                    return EntitiesDelete;
                case IconSize.Unscaled:
                    return EntitiesDelete_Unscaled;
                case IconSize.OneAndAHalf:
                    return EntitiesDelete_OneAndAHalf;
                case IconSize.Double:
                    return EntitiesDelete_Double;
            }

            // An unmatched size throws here rather than falling back to the Entities image.
            throw new System.NotSupportedException($"EntitiesDeleteWithSize does not support size {iconSize}");
        }
        /// <summary>
        /// The EntitiesDelete dark-mode image reads its own lazy_ field.
        /// </summary>
        public static Image EntitiesDelete_DarkModeAware
        {
            get { return lazy_EntitiesDelete_DarkModeAware.Value; }
        }
        /// <summary>
        /// EntitiesDerived_Raw reads lazy_EntitiesDerived_Raw and is reachable only directly.
        /// </summary>
        public static Image EntitiesDerived_Raw
        {
            get { return lazy_EntitiesDerived_Raw.Value; }
        }
        public static Image EntitiesDerived
        {
            get { return lazy_EntitiesDerived.Value; }
        }
        public static Image EntitiesDerived_Unscaled
        {
            get { return lazy_EntitiesDerived_Unscaled.Value; }
        }
        public static Image EntitiesDerived_Half
        {
            get { return lazy_EntitiesDerived_Half.Value; }
        }
        public static Image EntitiesDerived_OneAndAHalf
        {
            get { return lazy_EntitiesDerived_OneAndAHalf.Value; }
        }
        public static Image EntitiesDerived_Double
        {
            get { return lazy_EntitiesDerived_Double.Value; }
        }
        /// <summary>
        /// The switch maps each IconSize name to the EntitiesDerived property with the same suffix.
        /// For example, Double returns EntitiesDerived_Double.
        /// </summary>
        public static Image EntitiesDerivedWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return EntitiesDerived_Half;
                case IconSize.Default:
                    return EntitiesDerived;
                case IconSize.Unscaled:
                    return EntitiesDerived_Unscaled;
                case IconSize.OneAndAHalf:
                    return EntitiesDerived_OneAndAHalf;
                case IconSize.Double:
                    return EntitiesDerived_Double;
            }

            // This throws for any IconSize value outside the five cases.
            throw new System.NotSupportedException($"EntitiesDerivedWithSize does not support size {iconSize}");
        }
        /// <summary>
        /// The EntitiesDerived dark-mode image comes only from this getter's field.
        /// </summary>
        public static Image EntitiesDerived_DarkModeAware
        {
            get { return lazy_EntitiesDerived_DarkModeAware.Value; }
        }
        /// <summary>
        /// EntitiesEdit_Raw is separate from Edit_Raw. Each reads its own lazy_ field.
        /// </summary>
        public static Image EntitiesEdit_Raw
        {
            get { return lazy_EntitiesEdit_Raw.Value; }
        }
        public static Image EntitiesEdit
        {
            get { return lazy_EntitiesEdit.Value; }
        }
        public static Image EntitiesEdit_Unscaled
        {
            get { return lazy_EntitiesEdit_Unscaled.Value; }
        }
        public static Image EntitiesEdit_Half
        {
            get { return lazy_EntitiesEdit_Half.Value; }
        }
        public static Image EntitiesEdit_OneAndAHalf
        {
            get { return lazy_EntitiesEdit_OneAndAHalf.Value; }
        }
        public static Image EntitiesEdit_Double
        {
            get { return lazy_EntitiesEdit_Double.Value; }
        }
        /// <summary>
        /// EntitiesEditWithSize(IconSize.Half) returns EntitiesEdit_Half, an image from the
        /// EntitiesEdit group, never from the Edit group.
        /// </summary>
        public static Image EntitiesEditWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return EntitiesEdit_Half;
                case IconSize.Default:
                    return EntitiesEdit;
                case IconSize.Unscaled:
                    return EntitiesEdit_Unscaled;
                case IconSize.OneAndAHalf:
                    return EntitiesEdit_OneAndAHalf;
                case IconSize.Double:
                    return EntitiesEdit_Double;
            }

            // The message names EntitiesEditWithSize and the rejected value.
            throw new System.NotSupportedException($"EntitiesEditWithSize does not support size {iconSize}");
        }
        /// <summary>
        /// The EntitiesEdit dark-mode image is read straight from lazy_EntitiesEdit_DarkModeAware.
        /// </summary>
        public static Image EntitiesEdit_DarkModeAware
        {
            get { return lazy_EntitiesEdit_DarkModeAware.Value; }
        }
        /// <summary>
        /// EntitiesListAggregate_Raw reads its raw field. No size case returns it.
        /// </summary>
        public static Image EntitiesListAggregate_Raw
        {
            get { return lazy_EntitiesListAggregate_Raw.Value; }
        }
        public static Image EntitiesListAggregate
        {
            get { return lazy_EntitiesListAggregate.Value; }
        }
        public static Image EntitiesListAggregate_Unscaled
        {
            get { return lazy_EntitiesListAggregate_Unscaled.Value; }
        }
        public static Image EntitiesListAggregate_Half
        {
            get { return lazy_EntitiesListAggregate_Half.Value; }
        }
        public static Image EntitiesListAggregate_OneAndAHalf
        {
            get { return lazy_EntitiesListAggregate_OneAndAHalf.Value; }
        }
        public static Image EntitiesListAggregate_Double
        {
            get { return lazy_EntitiesListAggregate_Double.Value; }
        }
        /// <summary>
        /// Traced example: EntitiesListAggregateWithSize(IconSize.Unscaled) matches the third case
        /// and returns EntitiesListAggregate_Unscaled.
        /// </summary>
        public static Image EntitiesListAggregateWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return EntitiesListAggregate_Half;
                case IconSize.Default:
                    return EntitiesListAggregate;
                case IconSize.Unscaled:
                    return EntitiesListAggregate_Unscaled;
                case IconSize.OneAndAHalf:
                    return EntitiesListAggregate_OneAndAHalf;
                case IconSize.Double:
                    return EntitiesListAggregate_Double;
            }

            // Any other size throws NotSupportedException. There is no default image.
            throw new System.NotSupportedException($"EntitiesListAggregateWithSize does not support size {iconSize}");
        }
        /// <summary>
        /// The EntitiesListAggregate dark-mode image reads only its own field.
        /// </summary>
        public static Image EntitiesListAggregate_DarkModeAware
        {
            get { return lazy_EntitiesListAggregate_DarkModeAware.Value; }
        }
        /// <summary>
        /// EntitiesListComparison_Raw returns lazy_EntitiesListComparison_Raw.Value and sits
        /// outside the size mapping.
        /// </summary>
        public static Image EntitiesListComparison_Raw
        {
            get { return lazy_EntitiesListComparison_Raw.Value; }
        }
        public static Image EntitiesListComparison
        {
            get { return lazy_EntitiesListComparison.Value; }
        }
        public static Image EntitiesListComparison_Unscaled
        {
            get { return lazy_EntitiesListComparison_Unscaled.Value; }
        }
        public static Image EntitiesListComparison_Half
        {
            get { return lazy_EntitiesListComparison_Half.Value; }
        }
        public static Image EntitiesListComparison_OneAndAHalf
        {
            get { return lazy_EntitiesListComparison_OneAndAHalf.Value; }
        }
        public static Image EntitiesListComparison_Double
        {
            get { return lazy_EntitiesListComparison_Double.Value; }
        }
        /// <summary>
        /// EntitiesListComparisonWithSize(IconSize.Default) returns the unsuffixed
        /// EntitiesListComparison property.
        /// </summary>
        public static Image EntitiesListComparisonWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return EntitiesListComparison_Half;
                case IconSize.Default:
                    return EntitiesListComparison;
                case IconSize.Unscaled:
                    return EntitiesListComparison_Unscaled;
                case IconSize.OneAndAHalf:
                    return EntitiesListComparison_OneAndAHalf;
                case IconSize.Double:
                    return EntitiesListComparison_Double;
            }

            // An unmatched size ends here, with the method name and the value in the message.
            throw new System.NotSupportedException($"EntitiesListComparisonWithSize does not support size {iconSize}");
        }
        /// <summary>
        /// The EntitiesListComparison dark-mode variant is read directly.
        /// </summary>
        public static Image EntitiesListComparison_DarkModeAware
        {
            get { return lazy_EntitiesListComparison_DarkModeAware.Value; }
        }
        /// <summary>
        /// EntitiesListCreate_Raw reads its raw field and is not chosen by
        /// EntitiesListCreateWithSize.
        /// </summary>
        public static Image EntitiesListCreate_Raw
        {
            get { return lazy_EntitiesListCreate_Raw.Value; }
        }
        public static Image EntitiesListCreate
        {
            get { return lazy_EntitiesListCreate.Value; }
        }
        public static Image EntitiesListCreate_Unscaled
        {
            get { return lazy_EntitiesListCreate_Unscaled.Value; }
        }
        public static Image EntitiesListCreate_Half
        {
            get { return lazy_EntitiesListCreate_Half.Value; }
        }
        public static Image EntitiesListCreate_OneAndAHalf
        {
            get { return lazy_EntitiesListCreate_OneAndAHalf.Value; }
        }
        public static Image EntitiesListCreate_Double
        {
            get { return lazy_EntitiesListCreate_Double.Value; }
        }
        /// <summary>
        /// EntitiesListCreateWithSize(IconSize.OneAndAHalf) returns EntitiesListCreate_OneAndAHalf.
        /// The other four names map to their matching suffixes in the same way.
        /// </summary>
        public static Image EntitiesListCreateWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return EntitiesListCreate_Half;
                case IconSize.Default:
                    return EntitiesListCreate;
                case IconSize.Unscaled:
                    return EntitiesListCreate_Unscaled;
                case IconSize.OneAndAHalf:
                    return EntitiesListCreate_OneAndAHalf;
                case IconSize.Double:
                    return EntitiesListCreate_Double;
            }

            // This throws for any IconSize value not among the five labels.
            throw new System.NotSupportedException($"EntitiesListCreateWithSize does not support size {iconSize}");
        }
        /// <summary>
        /// The EntitiesListCreate dark-mode image comes from its own lazy_ field only.
        /// </summary>
        public static Image EntitiesListCreate_DarkModeAware
        {
            get { return lazy_EntitiesListCreate_DarkModeAware.Value; }
        }
        /// <summary>
        /// EntitiesRetrieveList_Raw reads lazy_EntitiesRetrieveList_Raw. Only direct reads reach
        /// it.
        /// </summary>
        public static Image EntitiesRetrieveList_Raw
        {
            get { return lazy_EntitiesRetrieveList_Raw.Value; }
        }
        public static Image EntitiesRetrieveList
        {
            get { return lazy_EntitiesRetrieveList.Value; }
        }
        public static Image EntitiesRetrieveList_Unscaled
        {
            get { return lazy_EntitiesRetrieveList_Unscaled.Value; }
        }
        public static Image EntitiesRetrieveList_Half
        {
            get { return lazy_EntitiesRetrieveList_Half.Value; }
        }
        public static Image EntitiesRetrieveList_OneAndAHalf
        {
            get { return lazy_EntitiesRetrieveList_OneAndAHalf.Value; }
        }
        public static Image EntitiesRetrieveList_Double
        {
            get { return lazy_EntitiesRetrieveList_Double.Value; }
        }
        /// <summary>
        /// EntitiesRetrieveListWithSize(IconSize.Double) returns EntitiesRetrieveList_Double.
        /// </summary>
        public static Image EntitiesRetrieveListWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return EntitiesRetrieveList_Half;
                case IconSize.Default:
                    return EntitiesRetrieveList;
                case IconSize.Unscaled:
                    return EntitiesRetrieveList_Unscaled;
                case IconSize.OneAndAHalf:
                    return EntitiesRetrieveList_OneAndAHalf;
                case IconSize.Double:
                    return EntitiesRetrieveList_Double;
            }

            // An unknown size throws instead of returning one of the EntitiesRetrieveList
            // variants.
            throw new System.NotSupportedException($"EntitiesRetrieveListWithSize does not support size {iconSize}");
        }
        /// <summary>
        /// The EntitiesRetrieveList dark-mode image is not tied to any IconSize.
        /// </summary>
        public static Image EntitiesRetrieveList_DarkModeAware
        {
            get { return lazy_EntitiesRetrieveList_DarkModeAware.Value; }
        }
        /// <summary>
        /// EntitiesRollback_Raw returns its raw field's Value, and no size case refers to it.
        /// </summary>
        public static Image EntitiesRollback_Raw
        {
            get { return lazy_EntitiesRollback_Raw.Value; }
        }
        public static Image EntitiesRollback
        {
            get { return lazy_EntitiesRollback.Value; }
        }
        public static Image EntitiesRollback_Unscaled
        {
            get { return lazy_EntitiesRollback_Unscaled.Value; }
        }
        public static Image EntitiesRollback_Half
        {
            get { return lazy_EntitiesRollback_Half.Value; }
        }
        public static Image EntitiesRollback_OneAndAHalf
        {
            get { return lazy_EntitiesRollback_OneAndAHalf.Value; }
        }
        public static Image EntitiesRollback_Double
        {
            get { return lazy_EntitiesRollback_Double.Value; }
        }
        /// <summary>
        /// EntitiesRollbackWithSize(IconSize.Half) returns EntitiesRollback_Half, and Default
        /// returns the unsuffixed EntitiesRollback.
        /// </summary>
        public static Image EntitiesRollbackWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return EntitiesRollback_Half;
                case IconSize.Default:
                    return EntitiesRollback;
                case IconSize.Unscaled:
                    return EntitiesRollback_Unscaled;
                case IconSize.OneAndAHalf:
                    return EntitiesRollback_OneAndAHalf;
                case IconSize.Double:
                    return EntitiesRollback_Double;
            }

            // A size outside the five cases throws NotSupportedException naming
            // EntitiesRollbackWithSize.
            throw new System.NotSupportedException($"EntitiesRollbackWithSize does not support size {iconSize}");
        }
        /// <summary>
        /// The EntitiesRollback dark-mode variant reads its own field.
        /// </summary>
        public static Image EntitiesRollback_DarkModeAware
        {
            get { return lazy_EntitiesRollback_DarkModeAware.Value; }
        }
        /// <summary>
        /// Entity, the singular name, is its own group with lazy_Entity fields, separate from
        /// Entities. Entity_Raw is its unmapped raw image.
        /// </summary>
        public static Image Entity_Raw
        {
            get { return lazy_Entity_Raw.Value; }
        }
        public static Image Entity
        {
            get { return lazy_Entity.Value; }
        }
        public static Image Entity_Unscaled
        {
            get { return lazy_Entity_Unscaled.Value; }
        }
        public static Image Entity_Half
        {
            get { return lazy_Entity_Half.Value; }
        }
        public static Image Entity_OneAndAHalf
        {
            get { return lazy_Entity_OneAndAHalf.Value; }
        }
        public static Image Entity_Double
        {
            get { return lazy_Entity_Double.Value; }
        }
        /// <summary>
        /// EntityWithSize(IconSize.Unscaled) returns Entity_Unscaled. No branch returns an Entities
        /// image, so the singular and plural names pick different icons.
        /// </summary>
        public static Image EntityWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Entity_Half;
                case IconSize.Default:
                    return Entity;
                case IconSize.Unscaled:
                    return Entity_Unscaled;
                case IconSize.OneAndAHalf:
                    return Entity_OneAndAHalf;
                case IconSize.Double:
                    return Entity_Double;
            }

            // Any unmatched IconSize value throws here with EntityWithSize in the message.
            throw new System.NotSupportedException($"EntityWithSize does not support size {iconSize}");
        }
        /// <summary>
        /// The Entity dark-mode image is read only through this property.
        /// </summary>
        public static Image Entity_DarkModeAware
        {
            get { return lazy_Entity_DarkModeAware.Value; }
        }
        /// <summary>
        /// EntityCast_Raw reads lazy_EntityCast_Raw and is a separate group from Entity.
        /// </summary>
        public static Image EntityCast_Raw
        {
            get { return lazy_EntityCast_Raw.Value; }
        }
        /// <summary>
        /// The unsuffixed EntityCast reads lazy_EntityCast. It is a separate object from
        /// EntityCast_Raw and the sized variants below.
        /// </summary>
        public static Image EntityCast
        {
            get { return lazy_EntityCast.Value; }
        }
        /// <summary>
        /// EntityCast_Unscaled reads its own field, separate from the one behind EntityCast.
        /// </summary>
        public static Image EntityCast_Unscaled
        {
            get { return lazy_EntityCast_Unscaled.Value; }
        }
        /// <summary>
        /// The half-size EntityCast image comes from lazy_EntityCast_Half.
        /// </summary>
        public static Image EntityCast_Half
        {
            get { return lazy_EntityCast_Half.Value; }
        }
        /// <summary>
        /// The one-and-a-half-size EntityCast variant returns lazy_EntityCast_OneAndAHalf.Value.
        /// </summary>
        public static Image EntityCast_OneAndAHalf
        {
            get { return lazy_EntityCast_OneAndAHalf.Value; }
        }
        /// <summary>
        /// The double-size EntityCast image is read from lazy_EntityCast_Double. Like every getter
        /// here, it adds no work beyond that read.
        /// </summary>
        public static Image EntityCast_Double
        {
            get { return lazy_EntityCast_Double.Value; }
        }
    }
}
