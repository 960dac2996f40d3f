/*
 * Exposes icon images as static Image properties, several variants per icon: _Raw, a plain normal
 * one, _Unscaled, _Half, _OneAndAHalf and _Double. Each getter only returns the Value of the lazy_
 * field with the matching name and does no loading or scaling itself, so whether repeated reads
 * share one instance depends on that field. For each icon, a WithSize method maps an IconSize
 * value onto one of five of those properties and throws NotSupportedException for any other value.
 * The _Raw variant is never returned by a WithSize method, so it is reachable only through its own
 * property.
 */
using System;
using System.Drawing;

namespace Zenranix.Modeler.Theming
{
	public partial class Icons
	{
		/// <summary>
		/// The unsized variant of ExportMapping. No IconSize case in ExportMappingWithSize leads
		/// here, so code that needs it must read this property by name.
		/// </summary>
		public static Image ExportMapping_Raw
		{
			get { return lazy_ExportMapping_Raw.Value; }
		}

		/// <summary>
		/// The plain property is what IconSize.Normal resolves to, as distinct from
		/// ExportMapping_Unscaled, which only IconSize.NormalUnscaled selects.
		/// </summary>
		public static Image ExportMapping
		{
			get { return lazy_ExportMapping.Value; }
		}

		public static Image ExportMapping_Unscaled
		{
			get { return lazy_ExportMapping_Unscaled.Value; }
		}

		public static Image ExportMapping_Half
		{
			get { return lazy_ExportMapping_Half.Value; }
		}

		public static Image ExportMapping_OneAndAHalf
		{
			get { return lazy_ExportMapping_OneAndAHalf.Value; }
		}

		public static Image ExportMapping_Double
		{
			get { return lazy_ExportMapping_Double.Value; }
		}

		/// <summary>
		/// Picks a variant by a plain switch with no fall-through, each case returning at once. For
		/// example, IconSize.OneAndAHalf yields ExportMapping_OneAndAHalf and IconSize.Normal
		/// yields ExportMapping, so a caller holding a size setting needs no branching of its own.
		/// </summary>
		public static Image ExportMappingWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return ExportMapping_Half;
				case IconSize.Normal:
					return ExportMapping;
				case IconSize.NormalUnscaled:
					return ExportMapping_Unscaled;
				case IconSize.OneAndAHalf:
					return ExportMapping_OneAndAHalf;
				case IconSize.Double:
					return ExportMapping_Double;
				default:
				 	// Reached for any IconSize value without a case, such as an integer cast to
				 	// the enum. If 7 names no enum member, (IconSize)7 formats as its number and
				 	// the message reads "ExportMappingWithSize does not support size 7".
				 	throw new NotSupportedException(String.Format("ExportMappingWithSize does not support size {0}", iconSize));
			 }
		}

		/// <summary>
		/// Same shape as the ExportMapping group: six getters over their lazy_ fields and one size
		/// switch. Adding a new variant means adding both a property here and a case in
		/// ExternalLinkWithSize, or the switch will keep throwing for that size.
		/// </summary>
		public static Image ExternalLink_Raw
		{
			get { return lazy_ExternalLink_Raw.Value; }
		}

		public static Image ExternalLink
		{
			get { return lazy_ExternalLink.Value; }
		}

		public static Image ExternalLink_Unscaled
		{
			get { return lazy_ExternalLink_Unscaled.Value; }
		}

		public static Image ExternalLink_Half
		{
			get { return lazy_ExternalLink_Half.Value; }
		}

		public static Image ExternalLink_OneAndAHalf
		{
			get { return lazy_ExternalLink_OneAndAHalf.Value; }
		}

		public static Image ExternalLink_Double
		{
			get { return lazy_ExternalLink_Double.Value; }
		}

		/// <summary>
		/// IconSize.Half maps to ExternalLink_Half and IconSize.Double to ExternalLink_Double. The
		/// five cases cover the same five sizes as every other WithSize method here, in the same
		/// order.
		/// </summary>
		public static Image ExternalLinkWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return ExternalLink_Half;
				case IconSize.Normal:
					return ExternalLink;
				case IconSize.NormalUnscaled:
					return ExternalLink_Unscaled;
				case IconSize.OneAndAHalf:
					return ExternalLink_OneAndAHalf;
				case IconSize.Double:
					return ExternalLink_Double;
				default:
				 	// The message names this method, so a failure trace points at the ExternalLink
				 	// lookup rather than at a shared helper.
				 	throw new NotSupportedException(String.Format("ExternalLinkWithSize does not support size {0}", iconSize));
			 }
		}

		/// <summary>
		/// Eye follows the same six-property layout. Each getter is a one-line read of its lazy_
		/// field's Value, so any exception raised while producing the image surfaces from this
		/// getter.
		/// </summary>
		public static Image Eye_Raw
		{
			get { return lazy_Eye_Raw.Value; }
		}

		public static Image Eye
		{
			get { return lazy_Eye.Value; }
		}

		public static Image Eye_Unscaled
		{
			get { return lazy_Eye_Unscaled.Value; }
		}

		public static Image Eye_Half
		{
			get { return lazy_Eye_Half.Value; }
		}

		public static Image Eye_OneAndAHalf
		{
			get { return lazy_Eye_OneAndAHalf.Value; }
		}

		public static Image Eye_Double
		{
			get { return lazy_Eye_Double.Value; }
		}

		/// <summary>
		/// Maps a size onto an Eye variant. A caller that passes IconSize.NormalUnscaled gets
		/// Eye_Unscaled, never the plain Eye, even though both read as the normal size.
		/// </summary>
		public static Image EyeWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Eye_Half;
				case IconSize.Normal:
					return Eye;
				case IconSize.NormalUnscaled:
					return Eye_Unscaled;
				case IconSize.OneAndAHalf:
					return Eye_OneAndAHalf;
				case IconSize.Double:
					return Eye_Double;
				default:
				 	throw new NotSupportedException(String.Format("EyeWithSize does not support size {0}", iconSize));
			 }
		}

		/// <summary>
		/// Feedback_Raw, like every _Raw getter, has no IconSize case pointing at it.
		/// </summary>
		public static Image Feedback_Raw
		{
			get { return lazy_Feedback_Raw.Value; }
		}

		public static Image Feedback
		{
			get { return lazy_Feedback.Value; }
		}

		public static Image Feedback_Unscaled
		{
			get { return lazy_Feedback_Unscaled.Value; }
		}

		public static Image Feedback_Half
		{
			get { return lazy_Feedback_Half.Value; }
		}

		public static Image Feedback_OneAndAHalf
		{
			get { return lazy_Feedback_OneAndAHalf.Value; }
		}

		public static Image Feedback_Double
		{
			get { return lazy_Feedback_Double.Value; }
		}

		/// <summary>
		/// Resolves a Feedback variant for the given size. An unknown size does not fall back to
		/// the plain Feedback image; it throws, so callers must pass one of the five listed sizes.
		/// </summary>
		public static Image FeedbackWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Feedback_Half;
				case IconSize.Normal:
					return Feedback;
				case IconSize.NormalUnscaled:
					return Feedback_Unscaled;
				case IconSize.OneAndAHalf:
					return Feedback_OneAndAHalf;
				case IconSize.Double:
					return Feedback_Double;
				default:
				 	throw new NotSupportedException(String.Format("FeedbackWithSize does not support size {0}", iconSize));
			 }
		}

		/// <summary>
		/// The FileManager getters read lazy_FileManager and its variants in turn; the properties
		/// hold no state of their own.
		/// </summary>
		public static Image FileManager_Raw
		{
			get { return lazy_FileManager_Raw.Value; }
		}

		public static Image FileManager
		{
			get { return lazy_FileManager.Value; }
		}

		public static Image FileManager_Unscaled
		{
			get { return lazy_FileManager_Unscaled.Value; }
		}

		public static Image FileManager_Half
		{
			get { return lazy_FileManager_Half.Value; }
		}

		public static Image FileManager_OneAndAHalf
		{
			get { return lazy_FileManager_OneAndAHalf.Value; }
		}

		public static Image FileManager_Double
		{
			get { return lazy_FileManager_Double.Value; }
		}

		/// <summary>
		/// Selects a FileManager variant. Since each case returns the property rather than the
		/// lazy_ field directly, changing what a property returns also changes what this method
		/// returns for that size.
		/// </summary>
		public static Image FileManagerWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return FileManager_Half;
				case IconSize.Normal:
					return FileManager;
				case IconSize.NormalUnscaled:
					return FileManager_Unscaled;
				case IconSize.OneAndAHalf:
					return FileManager_OneAndAHalf;
				case IconSize.Double:
					return FileManager_Double;
				default:
				 	throw new NotSupportedException(String.Format("FileManagerWithSize does not support size {0}", iconSize));
			 }
		}

		/// <summary>
		/// FileUpload uses the same naming: the suffix on each property matches the suffix on the
		/// lazy_ field it reads.
		/// </summary>
		public static Image FileUpload_Raw
		{
			get { return lazy_FileUpload_Raw.Value; }
		}

		public static Image FileUpload
		{
			get { return lazy_FileUpload.Value; }
		}

		public static Image FileUpload_Unscaled
		{
			get { return lazy_FileUpload_Unscaled.Value; }
		}

		public static Image FileUpload_Half
		{
			get { return lazy_FileUpload_Half.Value; }
		}

		public static Image FileUpload_OneAndAHalf
		{
			get { return lazy_FileUpload_OneAndAHalf.Value; }
		}

		public static Image FileUpload_Double
		{
			get { return lazy_FileUpload_Double.Value; }
		}

		/// <summary>
		/// Translates an IconSize into a FileUpload variant; for IconSize.Half the result is
		/// FileUpload_Half.
		/// </summary>
		public static Image FileUploadWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return FileUpload_Half;
				case IconSize.Normal:
					return FileUpload;
				case IconSize.NormalUnscaled:
					return FileUpload_Unscaled;
				case IconSize.OneAndAHalf:
					return FileUpload_OneAndAHalf;
				case IconSize.Double:
					return FileUpload_Double;
				default:
				 	// Throws rather than returning null, so a caller never receives a missing
				 	// image from this method.
				 	throw new NotSupportedException(String.Format("FileUploadWithSize does not support size {0}", iconSize));
			 }
		}

		/// <summary>
		/// Filter exposes the same six variants; the getters keep no cache beyond whatever
		/// lazy_Filter and its siblings provide.
		/// </summary>
		public static Image Filter_Raw
		{
			get { return lazy_Filter_Raw.Value; }
		}

		public static Image Filter
		{
			get { return lazy_Filter.Value; }
		}

		public static Image Filter_Unscaled
		{
			get { return lazy_Filter_Unscaled.Value; }
		}

		public static Image Filter_Half
		{
			get { return lazy_Filter_Half.Value; }
		}

		public static Image Filter_OneAndAHalf
		{
			get { return lazy_Filter_OneAndAHalf.Value; }
		}

		public static Image Filter_Double
		{
			get { return lazy_Filter_Double.Value; }
		}

		/// <summary>
		/// Switch from size to Filter variant. The order of the cases does not matter to the
		/// result, since each IconSize value matches exactly one label.
		/// </summary>
		public static Image FilterWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Filter_Half;
				case IconSize.Normal:
					return Filter;
				case IconSize.NormalUnscaled:
					return Filter_Unscaled;
				case IconSize.OneAndAHalf:
					return Filter_OneAndAHalf;
				case IconSize.Double:
					return Filter_Double;
				default:
				 	throw new NotSupportedException(String.Format("FilterWithSize does not support size {0}", iconSize));
			 }
		}

		/// <summary>
		/// Find's properties read their backing fields directly; Find and FindTab are separate
		/// icons with separate fields.
		/// </summary>
		public static Image Find_Raw
		{
			get { return lazy_Find_Raw.Value; }
		}

		public static Image Find
		{
			get { return lazy_Find.Value; }
		}

		public static Image Find_Unscaled
		{
			get { return lazy_Find_Unscaled.Value; }
		}

		public static Image Find_Half
		{
			get { return lazy_Find_Half.Value; }
		}

		public static Image Find_OneAndAHalf
		{
			get { return lazy_Find_OneAndAHalf.Value; }
		}

		public static Image Find_Double
		{
			get { return lazy_Find_Double.Value; }
		}

		/// <summary>
		/// Returns the Find variant for a size; IconSize.Double yields Find_Double.
		/// </summary>
		public static Image FindWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Find_Half;
				case IconSize.Normal:
					return Find;
				case IconSize.NormalUnscaled:
					return Find_Unscaled;
				case IconSize.OneAndAHalf:
					return Find_OneAndAHalf;
				case IconSize.Double:
					return Find_Double;
				default:
				 	throw new NotSupportedException(String.Format("FindWithSize does not support size {0}", iconSize));
			 }
		}

		/// <summary>
		/// FindTab has its own set of lazy_FindTab fields, independent of Find's.
		/// </summary>
		public static Image FindTab_Raw
		{
			get { return lazy_FindTab_Raw.Value; }
		}

		public static Image FindTab
		{
			get { return lazy_FindTab.Value; }
		}

		public static Image FindTab_Unscaled
		{
			get { return lazy_FindTab_Unscaled.Value; }
		}

		public static Image FindTab_Half
		{
			get { return lazy_FindTab_Half.Value; }
		}

		public static Image FindTab_OneAndAHalf
		{
			get { return lazy_FindTab_OneAndAHalf.Value; }
		}

		public static Image FindTab_Double
		{
			get { return lazy_FindTab_Double.Value; }
		}

		/// <summary>
		/// Chooses a FindTab variant by size. NormalUnscaled leads to FindTab_Unscaled, while
		/// Normal leads to the plain FindTab.
		/// </summary>
		public static Image FindTabWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return FindTab_Half;
				case IconSize.Normal:
					return FindTab;
				case IconSize.NormalUnscaled:
					return FindTab_Unscaled;
				case IconSize.OneAndAHalf:
					return FindTab_OneAndAHalf;
				case IconSize.Double:
					return FindTab_Double;
				default:
				 	throw new NotSupportedException(String.Format("FindTabWithSize does not support size {0}", iconSize));
			 }
		}

		/// <summary>
		/// Finish exposes the usual six variants, each a read of its lazy_Finish field.
		/// </summary>
		public static Image Finish_Raw
		{
			get { return lazy_Finish_Raw.Value; }
		}

		public static Image Finish
		{
			get { return lazy_Finish.Value; }
		}

		public static Image Finish_Unscaled
		{
			get { return lazy_Finish_Unscaled.Value; }
		}

		public static Image Finish_Half
		{
			get { return lazy_Finish_Half.Value; }
		}

		public static Image Finish_OneAndAHalf
		{
			get { return lazy_Finish_OneAndAHalf.Value; }
		}

		public static Image Finish_Double
		{
			get { return lazy_Finish_Double.Value; }
		}

		/// <summary>
		/// Looks up the Finish variant matching the requested size; any unlisted value throws
		/// NotSupportedException naming FinishWithSize.
		/// </summary>
		public static Image FinishWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Finish_Half;
				case IconSize.Normal:
					return Finish;
				case IconSize.NormalUnscaled:
					return Finish_Unscaled;
				case IconSize.OneAndAHalf:
					return Finish_OneAndAHalf;
				case IconSize.Double:
					return Finish_Double;
				default:
				 	throw new NotSupportedException(String.Format("FinishWithSize does not support size {0}", iconSize));
			 }
		}

		/// <summary>
		/// Folder and FolderExplore are separate icons; each has its own properties and its own
		/// WithSize method.
		/// </summary>
		public static Image Folder_Raw
		{
			get { return lazy_Folder_Raw.Value; }
		}

		public static Image Folder
		{
			get { return lazy_Folder.Value; }
		}

		public static Image Folder_Unscaled
		{
			get { return lazy_Folder_Unscaled.Value; }
		}

		public static Image Folder_Half
		{
			get { return lazy_Folder_Half.Value; }
		}

		public static Image Folder_OneAndAHalf
		{
			get { return lazy_Folder_OneAndAHalf.Value; }
		}

		public static Image Folder_Double
		{
			get { return lazy_Folder_Double.Value; }
		}

		/// <summary>
		/// Maps a size to a Folder variant; for example, IconSize.OneAndAHalf returns
		/// Folder_OneAndAHalf.
		/// </summary>
		public static Image FolderWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Folder_Half;
				case IconSize.Normal:
					return Folder;
				case IconSize.NormalUnscaled:
					return Folder_Unscaled;
				case IconSize.OneAndAHalf:
					return Folder_OneAndAHalf;
				case IconSize.Double:
					return Folder_Double;
				default:
				 	throw new NotSupportedException(String.Format("FolderWithSize does not support size {0}", iconSize));
			 }
		}

		/// <summary>
		/// FolderExplore's getters mirror Folder's but read the lazy_FolderExplore fields.
		/// </summary>
		public static Image FolderExplore_Raw
		{
			get { return lazy_FolderExplore_Raw.Value; }
		}

		public static Image FolderExplore
		{
			get { return lazy_FolderExplore.Value; }
		}

		public static Image FolderExplore_Unscaled
		{
			get { return lazy_FolderExplore_Unscaled.Value; }
		}

		public static Image FolderExplore_Half
		{
			get { return lazy_FolderExplore_Half.Value; }
		}

		public static Image FolderExplore_OneAndAHalf
		{
			get { return lazy_FolderExplore_OneAndAHalf.Value; }
		}

		public static Image FolderExplore_Double
		{
			get { return lazy_FolderExplore_Double.Value; }
		}

		/// <summary>
		/// Returns the FolderExplore variant for the size, with the same five cases and the same
		/// exception as Folder.
		/// </summary>
		public static Image FolderExploreWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return FolderExplore_Half;
				case IconSize.Normal:
					return FolderExplore;
				case IconSize.NormalUnscaled:
					return FolderExplore_Unscaled;
				case IconSize.OneAndAHalf:
					return FolderExplore_OneAndAHalf;
				case IconSize.Double:
					return FolderExplore_Double;
				default:
				 	throw new NotSupportedException(String.Format("FolderExploreWithSize does not support size {0}", iconSize));
			 }
		}

		/// <summary>
		/// Footer exposes the six variants through one-line getters.
		/// </summary>
		public static Image Footer_Raw
		{
			get { return lazy_Footer_Raw.Value; }
		}

		public static Image Footer
		{
			get { return lazy_Footer.Value; }
		}

		public static Image Footer_Unscaled
		{
			get { return lazy_Footer_Unscaled.Value; }
		}

		public static Image Footer_Half
		{
			get { return lazy_Footer_Half.Value; }
		}

		public static Image Footer_OneAndAHalf
		{
			get { return lazy_Footer_OneAndAHalf.Value; }
		}

		public static Image Footer_Double
		{
			get { return lazy_Footer_Double.Value; }
		}

		/// <summary>
		/// Resolves a Footer variant. Because the method is static and reads only static
		/// properties, it can be called without any instance of Icons.
		/// </summary>
		public static Image FooterWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Footer_Half;
				case IconSize.Normal:
					return Footer;
				case IconSize.NormalUnscaled:
					return Footer_Unscaled;
				case IconSize.OneAndAHalf:
					return Footer_OneAndAHalf;
				case IconSize.Double:
					return Footer_Double;
				default:
				 	throw new NotSupportedException(String.Format("FooterWithSize does not support size {0}", iconSize));
			 }
		}

		/// <summary>
		/// Form is one of three related icon groups here, alongside FormGenerate and FormMobile,
		/// each with distinct properties and fields.
		/// </summary>
		public static Image Form_Raw
		{
			get { return lazy_Form_Raw.Value; }
		}

		public static Image Form
		{
			get { return lazy_Form.Value; }
		}

		public static Image Form_Unscaled
		{
			get { return lazy_Form_Unscaled.Value; }
		}

		public static Image Form_Half
		{
			get { return lazy_Form_Half.Value; }
		}

		public static Image Form_OneAndAHalf
		{
			get { return lazy_Form_OneAndAHalf.Value; }
		}

		public static Image Form_Double
		{
			get { return lazy_Form_Double.Value; }
		}

		/// <summary>
		/// Picks the Form variant for a size; IconSize.Half gives Form_Half.
		/// </summary>
		public static Image FormWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Form_Half;
				case IconSize.Normal:
					return Form;
				case IconSize.NormalUnscaled:
					return Form_Unscaled;
				case IconSize.OneAndAHalf:
					return Form_OneAndAHalf;
				case IconSize.Double:
					return Form_Double;
				default:
				 	throw new NotSupportedException(String.Format("FormWithSize does not support size {0}", iconSize));
			 }
		}

		/// <summary>
		/// FormGenerate reads its own lazy_FormGenerate fields, not those of Form.
		/// </summary>
		public static Image FormGenerate_Raw
		{
			get { return lazy_FormGenerate_Raw.Value; }
		}

		public static Image FormGenerate
		{
			get { return lazy_FormGenerate.Value; }
		}

		public static Image FormGenerate_Unscaled
		{
			get { return lazy_FormGenerate_Unscaled.Value; }
		}

		public static Image FormGenerate_Half
		{
			get { return lazy_FormGenerate_Half.Value; }
		}

		public static Image FormGenerate_OneAndAHalf
		{
			get { return lazy_FormGenerate_OneAndAHalf.Value; }
		}

		public static Image FormGenerate_Double
		{
			get { return lazy_FormGenerate_Double.Value; }
		}

		/// <summary>
		/// Size switch for FormGenerate, mapping Double to FormGenerate_Double and throwing for any
		/// size it does not list.
		/// </summary>
		public static Image FormGenerateWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return FormGenerate_Half;
				case IconSize.Normal:
					return FormGenerate;
				case IconSize.NormalUnscaled:
					return FormGenerate_Unscaled;
				case IconSize.OneAndAHalf:
					return FormGenerate_OneAndAHalf;
				case IconSize.Double:
					return FormGenerate_Double;
				default:
				 	throw new NotSupportedException(String.Format("FormGenerateWithSize does not support size {0}", iconSize));
			 }
		}

		/// <summary>
		/// FormMobile's six getters follow the same pattern as Form's.
		/// </summary>
		public static Image FormMobile_Raw
		{
			get { return lazy_FormMobile_Raw.Value; }
		}

		public static Image FormMobile
		{
			get { return lazy_FormMobile.Value; }
		}

		public static Image FormMobile_Unscaled
		{
			get { return lazy_FormMobile_Unscaled.Value; }
		}

		public static Image FormMobile_Half
		{
			get { return lazy_FormMobile_Half.Value; }
		}

		public static Image FormMobile_OneAndAHalf
		{
			get { return lazy_FormMobile_OneAndAHalf.Value; }
		}

		public static Image FormMobile_Double
		{
			get { return lazy_FormMobile_Double.Value; }
		}

		/// <summary>
		/// Returns the FormMobile variant matching the size.
		/// </summary>
		public static Image FormMobileWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return FormMobile_Half;
				case IconSize.Normal:
					return FormMobile;
				case IconSize.NormalUnscaled:
					return FormMobile_Unscaled;
				case IconSize.OneAndAHalf:
					return FormMobile_OneAndAHalf;
				case IconSize.Double:
					return FormMobile_Double;
				default:
				 	throw new NotSupportedException(String.Format("FormMobileWithSize does not support size {0}", iconSize));
			 }
		}

		/// <summary>
		/// FormsDropdown exposes its variants the same way; the property names carry the plural
		/// Forms.
		/// </summary>
		public static Image FormsDropdown_Raw
		{
			get { return lazy_FormsDropdown_Raw.Value; }
		}

		public static Image FormsDropdown
		{
			get { return lazy_FormsDropdown.Value; }
		}

		public static Image FormsDropdown_Unscaled
		{
			get { return lazy_FormsDropdown_Unscaled.Value; }
		}

		public static Image FormsDropdown_Half
		{
			get { return lazy_FormsDropdown_Half.Value; }
		}

		public static Image FormsDropdown_OneAndAHalf
		{
			get { return lazy_FormsDropdown_OneAndAHalf.Value; }
		}

		public static Image FormsDropdown_Double
		{
			get { return lazy_FormsDropdown_Double.Value; }
		}

		/// <summary>
		/// Selects the FormsDropdown variant for a size; the exception message carries the method
		/// name FormsDropdownWithSize.
		/// </summary>
		public static Image FormsDropdownWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return FormsDropdown_Half;
				case IconSize.Normal:
					return FormsDropdown;
				case IconSize.NormalUnscaled:
					return FormsDropdown_Unscaled;
				case IconSize.OneAndAHalf:
					return FormsDropdown_OneAndAHalf;
				case IconSize.Double:
					return FormsDropdown_Double;
				default:
				 	throw new NotSupportedException(String.Format("FormsDropdownWithSize does not support size {0}", iconSize));
			 }
		}

		/// <summary>
		/// Function's getters each return the Value of the matching lazy_Function field.
		/// </summary>
		public static Image Function_Raw
		{
			get { return lazy_Function_Raw.Value; }
		}

		public static Image Function
		{
			get { return lazy_Function.Value; }
		}

		public static Image Function_Unscaled
		{
			get { return lazy_Function_Unscaled.Value; }
		}

		public static Image Function_Half
		{
			get { return lazy_Function_Half.Value; }
		}

		public static Image Function_OneAndAHalf
		{
			get { return lazy_Function_OneAndAHalf.Value; }
		}

		public static Image Function_Double
		{
			get { return lazy_Function_Double.Value; }
		}

		/// <summary>
		/// Maps a size to a Function variant; NormalUnscaled returns Function_Unscaled.
		/// </summary>
		public static Image FunctionWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Function_Half;
				case IconSize.Normal:
					return Function;
				case IconSize.NormalUnscaled:
					return Function_Unscaled;
				case IconSize.OneAndAHalf:
					return Function_OneAndAHalf;
				case IconSize.Double:
					return Function_Double;
				default:
				 	throw new NotSupportedException(String.Format("FunctionWithSize does not support size {0}", iconSize));
			 }
		}

		/// <summary>
		/// GenerateReportButton exposes the six variants under its full name.
		/// </summary>
		public static Image GenerateReportButton_Raw
		{
			get { return lazy_GenerateReportButton_Raw.Value; }
		}

		public static Image GenerateReportButton
		{
			get { return lazy_GenerateReportButton.Value; }
		}

		public static Image GenerateReportButton_Unscaled
		{
			get { return lazy_GenerateReportButton_Unscaled.Value; }
		}

		public static Image GenerateReportButton_Half
		{
			get { return lazy_GenerateReportButton_Half.Value; }
		}

		public static Image GenerateReportButton_OneAndAHalf
		{
			get { return lazy_GenerateReportButton_OneAndAHalf.Value; }
		}

		public static Image GenerateReportButton_Double
		{
			get { return lazy_GenerateReportButton_Double.Value; }
		}

		/// <summary>
		/// Chooses the GenerateReportButton variant for a size, throwing NotSupportedException for
		/// anything outside the five cases.
		/// </summary>
		public static Image GenerateReportButtonWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return GenerateReportButton_Half;
				case IconSize.Normal:
					return GenerateReportButton;
				case IconSize.NormalUnscaled:
					return GenerateReportButton_Unscaled;
				case IconSize.OneAndAHalf:
					return GenerateReportButton_OneAndAHalf;
				case IconSize.Double:
					return GenerateReportButton_Double;
				default:
				 	throw new NotSupportedException(String.Format("GenerateReportButtonWithSize does not support size {0}", iconSize));
			 }
		}

		/// <summary>
		/// GenerateToken's properties read the lazy_GenerateToken fields.
		/// </summary>
		public static Image GenerateToken_Raw
		{
			get { return lazy_GenerateToken_Raw.Value; }
		}

		public static Image GenerateToken
		{
			get { return lazy_GenerateToken.Value; }
		}

		public static Image GenerateToken_Unscaled
		{
			get { return lazy_GenerateToken_Unscaled.Value; }
		}

		public static Image GenerateToken_Half
		{
			get { return lazy_GenerateToken_Half.Value; }
		}

		public static Image GenerateToken_OneAndAHalf
		{
			get { return lazy_GenerateToken_OneAndAHalf.Value; }
		}

		public static Image GenerateToken_Double
		{
			get { return lazy_GenerateToken_Double.Value; }
		}

		/// <summary>
		/// Returns the GenerateToken variant for the requested size.
		/// </summary>
		public static Image GenerateTokenWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return GenerateToken_Half;
				case IconSize.Normal:
					return GenerateToken;
				case IconSize.NormalUnscaled:
					return GenerateToken_Unscaled;
				case IconSize.OneAndAHalf:
					return GenerateToken_OneAndAHalf;
				case IconSize.Double:
					return GenerateToken_Double;
				default:
				 	throw new NotSupportedException(String.Format("GenerateTokenWithSize does not support size {0}", iconSize));
			 }
		}

		/// <summary>
		/// GenericAnnouncement exposes the usual six variants.
		/// </summary>
		public static Image GenericAnnouncement_Raw
		{
			get { return lazy_GenericAnnouncement_Raw.Value; }
		}

		public static Image GenericAnnouncement
		{
			get { return lazy_GenericAnnouncement.Value; }
		}

		public static Image GenericAnnouncement_Unscaled
		{
			get { return lazy_GenericAnnouncement_Unscaled.Value; }
		}

		public static Image GenericAnnouncement_Half
		{
			get { return lazy_GenericAnnouncement_Half.Value; }
		}

		public static Image GenericAnnouncement_OneAndAHalf
		{
			get { return lazy_GenericAnnouncement_OneAndAHalf.Value; }
		}

		public static Image GenericAnnouncement_Double
		{
			get { return lazy_GenericAnnouncement_Double.Value; }
		}

		/// <summary>
		/// Maps a size to a GenericAnnouncement variant; OneAndAHalf gives
		/// GenericAnnouncement_OneAndAHalf.
		/// </summary>
		public static Image GenericAnnouncementWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return GenericAnnouncement_Half;
				case IconSize.Normal:
					return GenericAnnouncement;
				case IconSize.NormalUnscaled:
					return GenericAnnouncement_Unscaled;
				case IconSize.OneAndAHalf:
					return GenericAnnouncement_OneAndAHalf;
				case IconSize.Double:
					return GenericAnnouncement_Double;
				default:
				 	throw new NotSupportedException(String.Format("GenericAnnouncementWithSize does not support size {0}", iconSize));
			 }
		}

		/// <summary>
		/// GenericObject and GenericObjectList are separate icons, each with its own fields and
		/// WithSize method.
		/// </summary>
		public static Image GenericObject_Raw
		{
			get { return lazy_GenericObject_Raw.Value; }
		}

		public static Image GenericObject
		{
			get { return lazy_GenericObject.Value; }
		}

		public static Image GenericObject_Unscaled
		{
			get { return lazy_GenericObject_Unscaled.Value; }
		}

		public static Image GenericObject_Half
		{
			get { return lazy_GenericObject_Half.Value; }
		}

		public static Image GenericObject_OneAndAHalf
		{
			get { return lazy_GenericObject_OneAndAHalf.Value; }
		}

		public static Image GenericObject_Double
		{
			get { return lazy_GenericObject_Double.Value; }
		}

		/// <summary>
		/// Selects the GenericObject variant for a size.
		/// </summary>
		public static Image GenericObjectWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return GenericObject_Half;
				case IconSize.Normal:
					return GenericObject;
				case IconSize.NormalUnscaled:
					return GenericObject_Unscaled;
				case IconSize.OneAndAHalf:
					return GenericObject_OneAndAHalf;
				case IconSize.Double:
					return GenericObject_Double;
				default:
				 	throw new NotSupportedException(String.Format("GenericObjectWithSize does not support size {0}", iconSize));
			 }
		}

		/// <summary>
		/// GenericObjectList's getters read the lazy_GenericObjectList fields, separate from
		/// GenericObject's.
		/// </summary>
		public static Image GenericObjectList_Raw
		{
			get { return lazy_GenericObjectList_Raw.Value; }
		}

		public static Image GenericObjectList
		{
			get { return lazy_GenericObjectList.Value; }
		}

		public static Image GenericObjectList_Unscaled
		{
			get { return lazy_GenericObjectList_Unscaled.Value; }
		}

		public static Image GenericObjectList_Half
		{
			get { return lazy_GenericObjectList_Half.Value; }
		}

		public static Image GenericObjectList_OneAndAHalf
		{
			get { return lazy_GenericObjectList_OneAndAHalf.Value; }
		}

		public static Image GenericObjectList_Double
		{
			get { return lazy_GenericObjectList_Double.Value; }
		}

		/// <summary>
		/// Returns the GenericObjectList variant for a size, with the same five cases as the other
		/// WithSize methods.
		/// </summary>
		public static Image GenericObjectListWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return GenericObjectList_Half;
				case IconSize.Normal:
					return GenericObjectList;
				case IconSize.NormalUnscaled:
					return GenericObjectList_Unscaled;
				case IconSize.OneAndAHalf:
					return GenericObjectList_OneAndAHalf;
				case IconSize.Double:
					return GenericObjectList_Double;
				default:
				 	throw new NotSupportedException(String.Format("GenericObjectListWithSize does not support size {0}", iconSize));
			 }
		}

		/// <summary>
		/// GreenLight exposes the six variants through the same one-line getters.
		/// </summary>
		public static Image GreenLight_Raw
		{
			get { return lazy_GreenLight_Raw.Value; }
		}

		public static Image GreenLight
		{
			get { return lazy_GreenLight.Value; }
		}

		public static Image GreenLight_Unscaled
		{
			get { return lazy_GreenLight_Unscaled.Value; }
		}

		public static Image GreenLight_Half
		{
			get { return lazy_GreenLight_Half.Value; }
		}

		public static Image GreenLight_OneAndAHalf
		{
			get { return lazy_GreenLight_OneAndAHalf.Value; }
		}

		public static Image GreenLight_Double
		{
			get { return lazy_GreenLight_Double.Value; }
		}

		/// <summary>
		/// Maps a size to a GreenLight variant; Half returns GreenLight_Half, and any unlisted
		/// value throws.
		/// </summary>
		public static Image GreenLightWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return GreenLight_Half;
				case IconSize.Normal:
					return GreenLight;
				case IconSize.NormalUnscaled:
					return GreenLight_Unscaled;
				case IconSize.OneAndAHalf:
					return GreenLight_OneAndAHalf;
				case IconSize.Double:
					return GreenLight_Double;
				default:
				 	throw new NotSupportedException(String.Format("GreenLightWithSize does not support size {0}", iconSize));
			 }
		}

		/// <summary>
		/// Returns the Value of lazy_GroupBox_Raw unchanged, like the other _Raw getters, and no
		/// WithSize method above refers to it.
		/// </summary>
		public static Image GroupBox_Raw
		{
			get { return lazy_GroupBox_Raw.Value; }
		}
	}
}
