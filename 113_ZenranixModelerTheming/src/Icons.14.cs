/*
 * Exposes, for each icon, a family of static Image properties and one WithSize method that picks
 * among them by IconSize. Every property is expression-bodied and returns the Value of its
 * like-named lazy_ field on each get, so it holds no image of its own. Each WithSize method is a
 * five-way switch over Half, Normal, Unscaled, OneAndAHalf and Double that returns the matching
 * property, and it throws NotSupportedException for any other value. The _Raw and _DarkModeAware
 * variants are never returned by a WithSize method and are reached only by name. Nothing here
 * writes state, and no call order is required: any property or method may be used first.
 */
using System;
using System.Drawing;

namespace Zenranix.Modeler.Theming
{
    public partial class Icons
    {
        /// <summary>
        /// Returns one of five MxForum variants through a plain switch and does no scaling itself.
        /// MxForumWithSize(IconSize.Double) gives the same result as reading MxForum_Double
        /// directly.
        /// </summary>
        public static Image MxForumWithSize(IconSize iconSize)
        {
            // Each supported size is listed by name. Any IconSize member without a case here falls
            // to default and throws, so a new size needs a case in every WithSize method.
            switch(iconSize)
            {
                // Case order does not matter, because each case returns at once and none falls
                // through to the next.
                case IconSize.Half: return MxForum_Half;
                // Normal maps to the property with no suffix, and Unscaled has its own property,
                // so these two sizes read different lazy_ fields.
                case IconSize.Normal: return MxForum;
                case IconSize.Unscaled: return MxForum_Unscaled;
                case IconSize.OneAndAHalf: return MxForum_OneAndAHalf;
                case IconSize.Double: return MxForum_Double;
                // An undefined value such as (IconSize)42 lands here. Enum formatting prints the
                // member name for a defined value and the number otherwise, so the message becomes
                // "MxForumWithSize does not support size 42".
                default: throw new NotSupportedException($"MxForumWithSize does not support size {iconSize}");
            }
        }

        
        /// <summary>
        /// The dark-mode-aware variant is outside the size switch. A caller that needs it must read
        /// this property by name, because MxForumWithSize never returns it.
        /// </summary>
        public static Image MxForum_DarkModeAware => lazy_MxForum_DarkModeAware.Value;

        /// <summary>
        /// The _Raw variant is also outside the switch, so MxMarketplaceWithSize never returns it.
        /// </summary>
        public static Image MxMarketplace_Raw => lazy_MxMarketplace_Raw.Value;
        /// <summary>
        /// These getters keep no value between calls and read their lazy_ field every time. Whether
        /// the image is built once or on every read depends only on that field.
        /// </summary>
        public static Image MxMarketplace => lazy_MxMarketplace.Value;
        public static Image MxMarketplace_Unscaled => lazy_MxMarketplace_Unscaled.Value;
        public static Image MxMarketplace_Half => lazy_MxMarketplace_Half.Value;
        public static Image MxMarketplace_OneAndAHalf => lazy_MxMarketplace_OneAndAHalf.Value;
        public static Image MxMarketplace_Double => lazy_MxMarketplace_Double.Value;

        /// <summary>
        /// Uses the same five-way mapping as MxForumWithSize, over the MxMarketplace properties.
        /// For example, IconSize.Half returns MxMarketplace_Half.
        /// </summary>
        public static Image MxMarketplaceWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half: return MxMarketplace_Half;
                case IconSize.Normal: return MxMarketplace;
                case IconSize.Unscaled: return MxMarketplace_Unscaled;
                case IconSize.OneAndAHalf: return MxMarketplace_OneAndAHalf;
                case IconSize.Double: return MxMarketplace_Double;
                // The method name in this message is literal text, not nameof, so a rename must
                // also edit the string or the message will name the old method.
                default: throw new NotSupportedException($"MxMarketplaceWithSize does not support size {iconSize}");
            }
        }

        
        /// <summary>
        /// Dark-mode-aware MxMarketplace image, read by name only, because the switch above does
        /// not cover it.
        /// </summary>
        public static Image MxMarketplace_DarkModeAware => lazy_MxMarketplace_DarkModeAware.Value;

        /// <summary>
        /// Nanoflow follows the same six-property pattern: one raw image, four scaled images and
        /// one unscaled image.
        /// </summary>
        public static Image Nanoflow_Raw => lazy_Nanoflow_Raw.Value;
        public static Image Nanoflow => lazy_Nanoflow.Value;
        public static Image Nanoflow_Unscaled => lazy_Nanoflow_Unscaled.Value;
        public static Image Nanoflow_Half => lazy_Nanoflow_Half.Value;
        public static Image Nanoflow_OneAndAHalf => lazy_Nanoflow_OneAndAHalf.Value;
        public static Image Nanoflow_Double => lazy_Nanoflow_Double.Value;

        /// <summary>
        /// Selects a Nanoflow image by size. For example, NanoflowWithSize(IconSize.OneAndAHalf)
        /// returns Nanoflow_OneAndAHalf. The parameter is an enum value type, so there is no null
        /// case to handle.
        /// </summary>
        public static Image NanoflowWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half: return Nanoflow_Half;
                case IconSize.Normal: return Nanoflow;
                case IconSize.Unscaled: return Nanoflow_Unscaled;
                case IconSize.OneAndAHalf: return Nanoflow_OneAndAHalf;
                case IconSize.Double: return Nanoflow_Double;
                // Reached only for a value outside the five named sizes. No fallback image is
                // returned.
                default: throw new NotSupportedException($"NanoflowWithSize does not support size {iconSize}");
            }
        }

        
        /// <summary>
        /// Dark-mode-aware Nanoflow image, outside the switch.
        /// </summary>
        public static Image Nanoflow_DarkModeAware => lazy_Nanoflow_DarkModeAware.Value;

        public static Image NativeBuildingBlock_Raw => lazy_NativeBuildingBlock_Raw.Value;
        public static Image NativeBuildingBlock => lazy_NativeBuildingBlock.Value;
        public static Image NativeBuildingBlock_Unscaled => lazy_NativeBuildingBlock_Unscaled.Value;
        public static Image NativeBuildingBlock_Half => lazy_NativeBuildingBlock_Half.Value;
        public static Image NativeBuildingBlock_OneAndAHalf => lazy_NativeBuildingBlock_OneAndAHalf.Value;
        public static Image NativeBuildingBlock_Double => lazy_NativeBuildingBlock_Double.Value;

        /// <summary>
        /// Selects a NativeBuildingBlock image by size. For example, IconSize.Unscaled returns
        /// NativeBuildingBlock_Unscaled rather than the suffix-less NativeBuildingBlock.
        /// </summary>
        public static Image NativeBuildingBlockWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half: return NativeBuildingBlock_Half;
                case IconSize.Normal: return NativeBuildingBlock;
                case IconSize.Unscaled: return NativeBuildingBlock_Unscaled;
                case IconSize.OneAndAHalf: return NativeBuildingBlock_OneAndAHalf;
                case IconSize.Double: return NativeBuildingBlock_Double;
                // The exception is thrown, not caught, so a caller passing an unsupported size
                // gets NotSupportedException and not a null image.
                default: throw new NotSupportedException($"NativeBuildingBlockWithSize does not support size {iconSize}");
            }
        }

        
        /// <summary>
        /// Dark-mode-aware NativeBuildingBlock image, available by name only.
        /// </summary>
        public static Image NativeBuildingBlock_DarkModeAware => lazy_NativeBuildingBlock_DarkModeAware.Value;

        public static Image NativeLayout_Raw => lazy_NativeLayout_Raw.Value;
        public static Image NativeLayout => lazy_NativeLayout.Value;
        public static Image NativeLayout_Unscaled => lazy_NativeLayout_Unscaled.Value;
        public static Image NativeLayout_Half => lazy_NativeLayout_Half.Value;
        public static Image NativeLayout_OneAndAHalf => lazy_NativeLayout_OneAndAHalf.Value;
        public static Image NativeLayout_Double => lazy_NativeLayout_Double.Value;

        /// <summary>
        /// Selects a NativeLayout image by size. The method returns whatever the chosen property
        /// yields, so changing a property body also changes this method's result for that size.
        /// </summary>
        public static Image NativeLayoutWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half: return NativeLayout_Half;
                case IconSize.Normal: return NativeLayout;
                case IconSize.Unscaled: return NativeLayout_Unscaled;
                case IconSize.OneAndAHalf: return NativeLayout_OneAndAHalf;
                case IconSize.Double: return NativeLayout_Double;
                // The message names NativeLayoutWithSize and the rejected value, which is enough
                // to tell from a stack trace which icon family was asked for.
                default: throw new NotSupportedException($"NativeLayoutWithSize does not support size {iconSize}");
            }
        }

        
        /// <summary>
        /// Dark-mode-aware NativeLayout image, not returned by NativeLayoutWithSize.
        /// </summary>
        public static Image NativeLayout_DarkModeAware => lazy_NativeLayout_DarkModeAware.Value;

        public static Image NativePage_Raw => lazy_NativePage_Raw.Value;
        public static Image NativePage => lazy_NativePage.Value;
        public static Image NativePage_Unscaled => lazy_NativePage_Unscaled.Value;
        public static Image NativePage_Half => lazy_NativePage_Half.Value;
        public static Image NativePage_OneAndAHalf => lazy_NativePage_OneAndAHalf.Value;
        public static Image NativePage_Double => lazy_NativePage_Double.Value;

        /// <summary>
        /// Selects a NativePage image by size. For example, IconSize.Normal returns NativePage.
        /// </summary>
        public static Image NativePageWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half: return NativePage_Half;
                case IconSize.Normal: return NativePage;
                case IconSize.Unscaled: return NativePage_Unscaled;
                case IconSize.OneAndAHalf: return NativePage_OneAndAHalf;
                case IconSize.Double: return NativePage_Double;
                // Any size not matched above ends here, including a value cast from an integer.
                default: throw new NotSupportedException($"NativePageWithSize does not support size {iconSize}");
            }
        }

        
        /// <summary>
        /// Dark-mode-aware NativePage image, reachable by name only.
        /// </summary>
        public static Image NativePage_DarkModeAware => lazy_NativePage_DarkModeAware.Value;

        /// <summary>
        /// NativePageTemplate is its own family, with its own lazy_ fields, and shares nothing with
        /// the NativePage properties above.
        /// </summary>
        public static Image NativePageTemplate_Raw => lazy_NativePageTemplate_Raw.Value;
        public static Image NativePageTemplate => lazy_NativePageTemplate.Value;
        public static Image NativePageTemplate_Unscaled => lazy_NativePageTemplate_Unscaled.Value;
        public static Image NativePageTemplate_Half => lazy_NativePageTemplate_Half.Value;
        public static Image NativePageTemplate_OneAndAHalf => lazy_NativePageTemplate_OneAndAHalf.Value;
        public static Image NativePageTemplate_Double => lazy_NativePageTemplate_Double.Value;

        /// <summary>
        /// Selects a NativePageTemplate image by size. For example, IconSize.Double returns
        /// NativePageTemplate_Double.
        /// </summary>
        public static Image NativePageTemplateWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half: return NativePageTemplate_Half;
                case IconSize.Normal: return NativePageTemplate;
                case IconSize.Unscaled: return NativePageTemplate_Unscaled;
                case IconSize.OneAndAHalf: return NativePageTemplate_OneAndAHalf;
                case IconSize.Double: return NativePageTemplate_Double;
                default: throw new NotSupportedException($"NativePageTemplateWithSize does not support size {iconSize}");
            }
        }

        
        /// <summary>
        /// Dark-mode-aware NativePageTemplate image, outside the size switch.
        /// </summary>
        public static Image NativePageTemplate_DarkModeAware => lazy_NativePageTemplate_DarkModeAware.Value;

        public static Image NativeSnippet_Raw => lazy_NativeSnippet_Raw.Value;
        public static Image NativeSnippet => lazy_NativeSnippet.Value;
        public static Image NativeSnippet_Unscaled => lazy_NativeSnippet_Unscaled.Value;
        public static Image NativeSnippet_Half => lazy_NativeSnippet_Half.Value;
        public static Image NativeSnippet_OneAndAHalf => lazy_NativeSnippet_OneAndAHalf.Value;
        public static Image NativeSnippet_Double => lazy_NativeSnippet_Double.Value;

        /// <summary>
        /// Selects a NativeSnippet image by size. Half, the smallest named size, returns
        /// NativeSnippet_Half.
        /// </summary>
        public static Image NativeSnippetWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half: return NativeSnippet_Half;
                case IconSize.Normal: return NativeSnippet;
                case IconSize.Unscaled: return NativeSnippet_Unscaled;
                case IconSize.OneAndAHalf: return NativeSnippet_OneAndAHalf;
                case IconSize.Double: return NativeSnippet_Double;
                // The literal method name here must match NativeSnippetWithSize if the method is
                // renamed.
                default: throw new NotSupportedException($"NativeSnippetWithSize does not support size {iconSize}");
            }
        }

        
        /// <summary>
        /// Dark-mode-aware NativeSnippet image, read by name only.
        /// </summary>
        public static Image NativeSnippet_DarkModeAware => lazy_NativeSnippet_DarkModeAware.Value;

        /// <summary>
        /// NavigateBackward and NavigateForward are separate families. Nothing here relates one to
        /// the other, so each must be chosen by name.
        /// </summary>
        public static Image NavigateBackward_Raw => lazy_NavigateBackward_Raw.Value;
        public static Image NavigateBackward => lazy_NavigateBackward.Value;
        public static Image NavigateBackward_Unscaled => lazy_NavigateBackward_Unscaled.Value;
        public static Image NavigateBackward_Half => lazy_NavigateBackward_Half.Value;
        public static Image NavigateBackward_OneAndAHalf => lazy_NavigateBackward_OneAndAHalf.Value;
        public static Image NavigateBackward_Double => lazy_NavigateBackward_Double.Value;

        /// <summary>
        /// Selects a NavigateBackward image by size. For example, IconSize.OneAndAHalf returns
        /// NavigateBackward_OneAndAHalf.
        /// </summary>
        public static Image NavigateBackwardWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half: return NavigateBackward_Half;
                case IconSize.Normal: return NavigateBackward;
                case IconSize.Unscaled: return NavigateBackward_Unscaled;
                case IconSize.OneAndAHalf: return NavigateBackward_OneAndAHalf;
                case IconSize.Double: return NavigateBackward_Double;
                default: throw new NotSupportedException($"NavigateBackwardWithSize does not support size {iconSize}");
            }
        }

        
        /// <summary>
        /// Dark-mode-aware NavigateBackward image, not returned by the switch above.
        /// </summary>
        public static Image NavigateBackward_DarkModeAware => lazy_NavigateBackward_DarkModeAware.Value;

        public static Image NavigateForward_Raw => lazy_NavigateForward_Raw.Value;
        public static Image NavigateForward => lazy_NavigateForward.Value;
        public static Image NavigateForward_Unscaled => lazy_NavigateForward_Unscaled.Value;
        public static Image NavigateForward_Half => lazy_NavigateForward_Half.Value;
        public static Image NavigateForward_OneAndAHalf => lazy_NavigateForward_OneAndAHalf.Value;
        public static Image NavigateForward_Double => lazy_NavigateForward_Double.Value;

        /// <summary>
        /// Selects a NavigateForward image by size, using the same five cases as
        /// NavigateBackwardWithSize, so both families accept and reject the same sizes.
        /// </summary>
        public static Image NavigateForwardWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half: return NavigateForward_Half;
                case IconSize.Normal: return NavigateForward;
                case IconSize.Unscaled: return NavigateForward_Unscaled;
                case IconSize.OneAndAHalf: return NavigateForward_OneAndAHalf;
                case IconSize.Double: return NavigateForward_Double;
                default: throw new NotSupportedException($"NavigateForwardWithSize does not support size {iconSize}");
            }
        }

        
        /// <summary>
        /// Dark-mode-aware NavigateForward image, available by name only.
        /// </summary>
        public static Image NavigateForward_DarkModeAware => lazy_NavigateForward_DarkModeAware.Value;

        public static Image NavigationList_Raw => lazy_NavigationList_Raw.Value;
        public static Image NavigationList => lazy_NavigationList.Value;
        public static Image NavigationList_Unscaled => lazy_NavigationList_Unscaled.Value;
        public static Image NavigationList_Half => lazy_NavigationList_Half.Value;
        public static Image NavigationList_OneAndAHalf => lazy_NavigationList_OneAndAHalf.Value;
        public static Image NavigationList_Double => lazy_NavigationList_Double.Value;

        /// <summary>
        /// Selects a NavigationList image by size. For example, IconSize.Unscaled returns
        /// NavigationList_Unscaled.
        /// </summary>
        public static Image NavigationListWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half: return NavigationList_Half;
                case IconSize.Normal: return NavigationList;
                case IconSize.Unscaled: return NavigationList_Unscaled;
                case IconSize.OneAndAHalf: return NavigationList_OneAndAHalf;
                case IconSize.Double: return NavigationList_Double;
                default: throw new NotSupportedException($"NavigationListWithSize does not support size {iconSize}");
            }
        }

        
        /// <summary>
        /// Dark-mode-aware NavigationList image, outside the switch.
        /// </summary>
        public static Image NavigationList_DarkModeAware => lazy_NavigationList_DarkModeAware.Value;

        public static Image NavigationTree_Raw => lazy_NavigationTree_Raw.Value;
        public static Image NavigationTree => lazy_NavigationTree.Value;
        public static Image NavigationTree_Unscaled => lazy_NavigationTree_Unscaled.Value;
        public static Image NavigationTree_Half => lazy_NavigationTree_Half.Value;
        public static Image NavigationTree_OneAndAHalf => lazy_NavigationTree_OneAndAHalf.Value;
        public static Image NavigationTree_Double => lazy_NavigationTree_Double.Value;

        /// <summary>
        /// Selects a NavigationTree image by size. This method only maps the enum value to a
        /// property, so it adds no cost beyond that property's read.
        /// </summary>
        public static Image NavigationTreeWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half: return NavigationTree_Half;
                case IconSize.Normal: return NavigationTree;
                case IconSize.Unscaled: return NavigationTree_Unscaled;
                case IconSize.OneAndAHalf: return NavigationTree_OneAndAHalf;
                case IconSize.Double: return NavigationTree_Double;
                default: throw new NotSupportedException($"NavigationTreeWithSize does not support size {iconSize}");
            }
        }

        
        /// <summary>
        /// Dark-mode-aware NavigationTree image, reached by name only.
        /// </summary>
        public static Image NavigationTree_DarkModeAware => lazy_NavigationTree_DarkModeAware.Value;

        public static Image NewChat_Raw => lazy_NewChat_Raw.Value;
        public static Image NewChat => lazy_NewChat.Value;
        public static Image NewChat_Unscaled => lazy_NewChat_Unscaled.Value;
        public static Image NewChat_Half => lazy_NewChat_Half.Value;
        public static Image NewChat_OneAndAHalf => lazy_NewChat_OneAndAHalf.Value;
        public static Image NewChat_Double => lazy_NewChat_Double.Value;

        /// <summary>
        /// Selects a NewChat image by size. For example, IconSize.Double returns NewChat_Double.
        /// </summary>
        public static Image NewChatWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half: return NewChat_Half;
                case IconSize.Normal: return NewChat;
                case IconSize.Unscaled: return NewChat_Unscaled;
                case IconSize.OneAndAHalf: return NewChat_OneAndAHalf;
                case IconSize.Double: return NewChat_Double;
                default: throw new NotSupportedException($"NewChatWithSize does not support size {iconSize}");
            }
        }

        
        /// <summary>
        /// Dark-mode-aware NewChat image, not covered by NewChatWithSize.
        /// </summary>
        public static Image NewChat_DarkModeAware => lazy_NewChat_DarkModeAware.Value;

        /// <summary>
        /// The NF prefix is part of the icon name and is used unchanged in every member and message
        /// of these two families.
        /// </summary>
        public static Image NFClearFromClient_Raw => lazy_NFClearFromClient_Raw.Value;
        public static Image NFClearFromClient => lazy_NFClearFromClient.Value;
        public static Image NFClearFromClient_Unscaled => lazy_NFClearFromClient_Unscaled.Value;
        public static Image NFClearFromClient_Half => lazy_NFClearFromClient_Half.Value;
        public static Image NFClearFromClient_OneAndAHalf => lazy_NFClearFromClient_OneAndAHalf.Value;
        public static Image NFClearFromClient_Double => lazy_NFClearFromClient_Double.Value;

        /// <summary>
        /// Selects an NFClearFromClient image by size. For example, IconSize.Half returns
        /// NFClearFromClient_Half.
        /// </summary>
        public static Image NFClearFromClientWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half: return NFClearFromClient_Half;
                case IconSize.Normal: return NFClearFromClient;
                case IconSize.Unscaled: return NFClearFromClient_Unscaled;
                case IconSize.OneAndAHalf: return NFClearFromClient_OneAndAHalf;
                case IconSize.Double: return NFClearFromClient_Double;
                default: throw new NotSupportedException($"NFClearFromClientWithSize does not support size {iconSize}");
            }
        }

        
        /// <summary>
        /// Dark-mode-aware NFClearFromClient image, read by name only.
        /// </summary>
        public static Image NFClearFromClient_DarkModeAware => lazy_NFClearFromClient_DarkModeAware.Value;

        public static Image NFSyncData_Raw => lazy_NFSyncData_Raw.Value;
        public static Image NFSyncData => lazy_NFSyncData.Value;
        public static Image NFSyncData_Unscaled => lazy_NFSyncData_Unscaled.Value;
        public static Image NFSyncData_Half => lazy_NFSyncData_Half.Value;
        public static Image NFSyncData_OneAndAHalf => lazy_NFSyncData_OneAndAHalf.Value;
        public static Image NFSyncData_Double => lazy_NFSyncData_Double.Value;

        /// <summary>
        /// Selects an NFSyncData image by size. For example, IconSize.Normal returns NFSyncData.
        /// </summary>
        public static Image NFSyncDataWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half: return NFSyncData_Half;
                case IconSize.Normal: return NFSyncData;
                case IconSize.Unscaled: return NFSyncData_Unscaled;
                case IconSize.OneAndAHalf: return NFSyncData_OneAndAHalf;
                case IconSize.Double: return NFSyncData_Double;
                default: throw new NotSupportedException($"NFSyncDataWithSize does not support size {iconSize}");
            }
        }

        
        /// <summary>
        /// Dark-mode-aware NFSyncData image, outside the switch.
        /// </summary>
        public static Image NFSyncData_DarkModeAware => lazy_NFSyncData_DarkModeAware.Value;

        public static Image NotEditable_Raw => lazy_NotEditable_Raw.Value;
        public static Image NotEditable => lazy_NotEditable.Value;
        public static Image NotEditable_Unscaled => lazy_NotEditable_Unscaled.Value;
        public static Image NotEditable_Half => lazy_NotEditable_Half.Value;
        public static Image NotEditable_OneAndAHalf => lazy_NotEditable_OneAndAHalf.Value;
        public static Image NotEditable_Double => lazy_NotEditable_Double.Value;

        /// <summary>
        /// Selects a NotEditable image by size. For example, IconSize.OneAndAHalf returns
        /// NotEditable_OneAndAHalf.
        /// </summary>
        public static Image NotEditableWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half: return NotEditable_Half;
                case IconSize.Normal: return NotEditable;
                case IconSize.Unscaled: return NotEditable_Unscaled;
                case IconSize.OneAndAHalf: return NotEditable_OneAndAHalf;
                case IconSize.Double: return NotEditable_Double;
                default: throw new NotSupportedException($"NotEditableWithSize does not support size {iconSize}");
            }
        }

        
        /// <summary>
        /// Dark-mode-aware NotEditable image, available by name only.
        /// </summary>
        public static Image NotEditable_DarkModeAware => lazy_NotEditable_DarkModeAware.Value;

        /// <summary>
        /// NotificationCloseButton, NotificationCloseButtonHover and
        /// NotificationCloseButtonMouseDown are three independent families. Nothing here chooses
        /// between them, so the caller must pick the family as well as the size.
        /// </summary>
        public static Image NotificationCloseButton_Raw => lazy_NotificationCloseButton_Raw.Value;
        public static Image NotificationCloseButton => lazy_NotificationCloseButton.Value;
        public static Image NotificationCloseButton_Unscaled => lazy_NotificationCloseButton_Unscaled.Value;
        public static Image NotificationCloseButton_Half => lazy_NotificationCloseButton_Half.Value;
        public static Image NotificationCloseButton_OneAndAHalf => lazy_NotificationCloseButton_OneAndAHalf.Value;
        public static Image NotificationCloseButton_Double => lazy_NotificationCloseButton_Double.Value;

        /// <summary>
        /// Selects a NotificationCloseButton image by size. For example, IconSize.Double returns
        /// NotificationCloseButton_Double.
        /// </summary>
        public static Image NotificationCloseButtonWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half: return NotificationCloseButton_Half;
                case IconSize.Normal: return NotificationCloseButton;
                case IconSize.Unscaled: return NotificationCloseButton_Unscaled;
                case IconSize.OneAndAHalf: return NotificationCloseButton_OneAndAHalf;
                case IconSize.Double: return NotificationCloseButton_Double;
                default: throw new NotSupportedException($"NotificationCloseButtonWithSize does not support size {iconSize}");
            }
        }

        
        /// <summary>
        /// Dark-mode-aware NotificationCloseButton image, outside the switch.
        /// </summary>
        public static Image NotificationCloseButton_DarkModeAware => lazy_NotificationCloseButton_DarkModeAware.Value;

        public static Image NotificationCloseButtonHover_Raw => lazy_NotificationCloseButtonHover_Raw.Value;
        public static Image NotificationCloseButtonHover => lazy_NotificationCloseButtonHover.Value;
        public static Image NotificationCloseButtonHover_Unscaled => lazy_NotificationCloseButtonHover_Unscaled.Value;
        public static Image NotificationCloseButtonHover_Half => lazy_NotificationCloseButtonHover_Half.Value;
        public static Image NotificationCloseButtonHover_OneAndAHalf => lazy_NotificationCloseButtonHover_OneAndAHalf.Value;
        public static Image NotificationCloseButtonHover_Double => lazy_NotificationCloseButtonHover_Double.Value;

        /// <summary>
        /// Selects a NotificationCloseButtonHover image by size. It uses the same five cases as the
        /// plain close button, so switching families at one size never changes which sizes are
        /// valid.
        /// </summary>
        public static Image NotificationCloseButtonHoverWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half: return NotificationCloseButtonHover_Half;
                case IconSize.Normal: return NotificationCloseButtonHover;
                case IconSize.Unscaled: return NotificationCloseButtonHover_Unscaled;
                case IconSize.OneAndAHalf: return NotificationCloseButtonHover_OneAndAHalf;
                case IconSize.Double: return NotificationCloseButtonHover_Double;
                default: throw new NotSupportedException($"NotificationCloseButtonHoverWithSize does not support size {iconSize}");
            }
        }

        
        /// <summary>
        /// Dark-mode-aware NotificationCloseButtonHover image, read by name only.
        /// </summary>
        public static Image NotificationCloseButtonHover_DarkModeAware => lazy_NotificationCloseButtonHover_DarkModeAware.Value;

        public static Image NotificationCloseButtonMouseDown_Raw => lazy_NotificationCloseButtonMouseDown_Raw.Value;
        public static Image NotificationCloseButtonMouseDown => lazy_NotificationCloseButtonMouseDown.Value;
        public static Image NotificationCloseButtonMouseDown_Unscaled => lazy_NotificationCloseButtonMouseDown_Unscaled.Value;
        public static Image NotificationCloseButtonMouseDown_Half => lazy_NotificationCloseButtonMouseDown_Half.Value;
        public static Image NotificationCloseButtonMouseDown_OneAndAHalf => lazy_NotificationCloseButtonMouseDown_OneAndAHalf.Value;
        public static Image NotificationCloseButtonMouseDown_Double => lazy_NotificationCloseButtonMouseDown_Double.Value;

        /// <summary>
        /// Selects a NotificationCloseButtonMouseDown image by size. For example, IconSize.Unscaled
        /// returns NotificationCloseButtonMouseDown_Unscaled.
        /// </summary>
        public static Image NotificationCloseButtonMouseDownWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half: return NotificationCloseButtonMouseDown_Half;
                case IconSize.Normal: return NotificationCloseButtonMouseDown;
                case IconSize.Unscaled: return NotificationCloseButtonMouseDown_Unscaled;
                case IconSize.OneAndAHalf: return NotificationCloseButtonMouseDown_OneAndAHalf;
                case IconSize.Double: return NotificationCloseButtonMouseDown_Double;
                default: throw new NotSupportedException($"NotificationCloseButtonMouseDownWithSize does not support size {iconSize}");
            }
        }

        
        /// <summary>
        /// Dark-mode-aware NotificationCloseButtonMouseDown image, not returned by the switch
        /// above.
        /// </summary>
        public static Image NotificationCloseButtonMouseDown_DarkModeAware => lazy_NotificationCloseButtonMouseDown_DarkModeAware.Value;

        public static Image NotificationInfo_Raw => lazy_NotificationInfo_Raw.Value;
        public static Image NotificationInfo => lazy_NotificationInfo.Value;
        public static Image NotificationInfo_Unscaled => lazy_NotificationInfo_Unscaled.Value;
        public static Image NotificationInfo_Half => lazy_NotificationInfo_Half.Value;
        public static Image NotificationInfo_OneAndAHalf => lazy_NotificationInfo_OneAndAHalf.Value;
        public static Image NotificationInfo_Double => lazy_NotificationInfo_Double.Value;

        /// <summary>
        /// Selects a NotificationInfo image by size. For example, IconSize.Half returns
        /// NotificationInfo_Half.
        /// </summary>
        public static Image NotificationInfoWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half: return NotificationInfo_Half;
                case IconSize.Normal: return NotificationInfo;
                case IconSize.Unscaled: return NotificationInfo_Unscaled;
                case IconSize.OneAndAHalf: return NotificationInfo_OneAndAHalf;
                case IconSize.Double: return NotificationInfo_Double;
                default: throw new NotSupportedException($"NotificationInfoWithSize does not support size {iconSize}");
            }
        }

        
        /// <summary>
        /// Dark-mode-aware NotificationInfo image, available by name only.
        /// </summary>
        public static Image NotificationInfo_DarkModeAware => lazy_NotificationInfo_DarkModeAware.Value;

        public static Image ODataService_Raw => lazy_ODataService_Raw.Value;
        public static Image ODataService => lazy_ODataService.Value;
        public static Image ODataService_Unscaled => lazy_ODataService_Unscaled.Value;
        public static Image ODataService_Half => lazy_ODataService_Half.Value;
        public static Image ODataService_OneAndAHalf => lazy_ODataService_OneAndAHalf.Value;
        public static Image ODataService_Double => lazy_ODataService_Double.Value;

        /// <summary>
        /// Selects an ODataService image by size. For example, IconSize.Normal returns
        /// ODataService.
        /// </summary>
        public static Image ODataServiceWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half: return ODataService_Half;
                case IconSize.Normal: return ODataService;
                case IconSize.Unscaled: return ODataService_Unscaled;
                case IconSize.OneAndAHalf: return ODataService_OneAndAHalf;
                case IconSize.Double: return ODataService_Double;
                // Like every WithSize method here, this rejects unknown sizes with
                // NotSupportedException instead of returning a default image.
                default: throw new NotSupportedException($"ODataServiceWithSize does not support size {iconSize}");
            }
        }

        
        /// <summary>
        /// Dark-mode-aware ODataService image, outside the switch.
        /// </summary>
        public static Image ODataService_DarkModeAware => lazy_ODataService_DarkModeAware.Value;

        /// <summary>
        /// The One family begins here with its raw image. Like the others, each property reads its
        /// own lazy_ field.
        /// </summary>
        public static Image One_Raw => lazy_One_Raw.Value;
        public static Image One => lazy_One.Value;
        public static Image One_Unscaled => lazy_One_Unscaled.Value;
        public static Image One_Half => lazy_One_Half.Value;
        /// <summary>
        /// One_OneAndAHalf reads its lazy_ field on each get, as every property here does.
        /// </summary>
        public static Image One_OneAndAHalf => lazy_One_OneAndAHalf.Value;
    }
}
