/*
 * Holds the fonts, pens, brushes and colors that the model view draws with, as static readonly
 * fields created once when the class is first used. Font sizes depend on whether the app runs on
 * macOS. Several fields reuse earlier ones, so the order of declarations matters: C# runs static
 * field initializers from top to bottom, and a field that reads one declared below it would see
 * null or a default value.
 */
using System;
using Zenranix.Modeler.Theming;
using Eto.Drawing;

namespace Zenranix.Modeler.Core.View.DomainModels
{
	public static class StyleSheet
	{
		/// <summary>
		/// These are expression-bodied properties, so they are checked each time they are read, but
		/// only the font initializers below read them, which fixes each size once per run. On macOS
		/// the default and small sizes are two points larger, the extra-small size one point larger
		/// and the smallest half a point larger.
		/// </summary>
		private static float DEFAULT_FONT_SIZE => Eto.EtoEnvironment.Platform.IsMac ? 11.5f : 9.5f;
		private static float SMALL_FONT_SIZE => Eto.EtoEnvironment.Platform.IsMac ? 10.5f : 8.5f;
		private static float X_SMALL_FONT_SIZE => Eto.EtoEnvironment.Platform.IsMac ? 8.5f : 7.5f;
		private static float XX_SMALL_FONT_SIZE => Eto.EtoEnvironment.Platform.IsMac ? 7 : 6.5f;

		/// <summary>
		/// Each font is a single shared instance, so changing its properties at runtime would
		/// change every drawing that uses it, including aliases such as EntityFont and
		/// AnnotationCaptionFont.
		/// </summary>
		public static readonly Font DefaultFont = new Font(SystemFont.Default, DEFAULT_FONT_SIZE);
		public static readonly Font SmallFont = new Font(SystemFont.Default, SMALL_FONT_SIZE);
		public static readonly Font ExtraSmallFont = new Font(SystemFont.Default, X_SMALL_FONT_SIZE);
		public static readonly Font XxsFont = new Font(SystemFont.Default, XX_SMALL_FONT_SIZE);

		public static readonly Pen DragSelectionRectanglePen = new Pen(Colors.Gray, 1);
		public static readonly Brush DragSelectionRectangleBrush = new SolidBrush(Color.Parse("#140000ff"));
		public static readonly Pen DragConnectionPointLinePen = new Pen(Colors.Black, 1) { DashStyle = DashStyles.Dot };

		//core colors
		public static readonly Color EntitySelectionColor = ColorScheme.Border.Selection;
		public static readonly Color EntityPersistableBorderColor = Color.Parse("#82CAED");
		public static readonly Color EntityPersistableBackgroundColor = Color.Parse("#DAEFFA");
		public static readonly Color EntityNonPersistableBorderColor = Color.Parse("#FCCD8E");
		public static readonly Color EntityNonPersistableBackgroundColor = Color.Parse("#FEF0DD");
		public static readonly Color EntityRemoteBorderColor = Color.Parse("#B1B4FF");
		public static readonly Color EntityRemoteBackgroundColor = Color.Parse("#E3E7FF");

		/// <summary>
		/// EntityFont is the same object as SmallFont, not a copy, and must stay below SmallFont so
		/// that it is not null.
		/// </summary>
		public static readonly Font EntityFont = SmallFont;
		/// <summary>
		/// Line spacing for entity text is the font's line height scaled by 1.34, so a line height
		/// of 10 gives 13.4.
		/// </summary>
		public static readonly float EntityFontLineHeight = EntityFont.LineHeight * 1.34f;

		public static readonly Font GeneralizationFont = ExtraSmallFont;

		public static readonly SolidBrush EntityTextBrush = Brushes.Black;
		public static readonly Brush MetaObjectDeriveLabelBackgroundBrush = new SolidBrush(Color.Parse("#188CD7"));
		public static readonly SolidBrush MetaObjectDeriveLabelTextBrush = Brushes.White;

		//SourceLabel
		public static readonly Font RemoteSourceFont = ExtraSmallFont;
		/// <summary>
		/// This reuses the EntityTextBrush object, so remote source text always draws in the same
		/// color as entity text.
		/// </summary>
		public static readonly SolidBrush RemoteSourceTextBrush = EntityTextBrush;
		public static readonly SizeF RemoteSourceIconSize = new SizeF(16, 16);

		/// <summary>
		/// The size of the icons drawn on association lines (cardinality and owner marks).
		/// </summary>
		public static readonly SizeF DefaultIconSize = new SizeF(16, 16);

		//Association
		public static readonly Font AssociationFont = ExtraSmallFont;
		public static readonly Brush AssociationNameBackgroundBrush = Brushes.White;
		public static readonly Pen AssociationNameBorderPen = new Pen(Colors.Black, 1);
		public static readonly SolidBrush AssociationFontBrush = Brushes.Black;
		public static readonly Pen NormalAssociationPen = new Pen(Colors.Black, 1);
		/// <summary>
		/// Remote associations use the remote entity border color read from the field above, which
		/// must be declared first.
		/// </summary>
		public static readonly Pen RemoteAssociationPen = new Pen(EntityRemoteBorderColor, 1);
		/// <summary>
		/// The selected association, selected attribute and selected annotation pens all use the
		/// theme's selection border color at width 2, while normal lines use width 1.
		/// </summary>
		public static readonly Pen SelectedAssociationPen = new Pen(ColorScheme.Border.Selection, 2);
		public static readonly Pen ReadonlyAssociationPen = new Pen(Colors.Gray, 1.0f);
		public static readonly Pen CreateAssociationLinePen = new Pen(Colors.Black, 1) { DashStyle = DashStyles.Dot };
		public static readonly Brush AssociationCircleBrush = Brushes.Blue;
		public static readonly Brush AssociationConnectionPointBrush = Brushes.Black;

		public static readonly Brush AssociationOutlineDeleteNoReferencesBrush = Brushes.Blue;
		public static readonly Brush AssociationOutlineDeleteReferencesBrush = Brushes.Red;

		//Attribute
		public static readonly SolidBrush AttributeTextBrush = Brushes.Black;
		public static readonly Pen AttributeSelectedLinePen = new Pen(ColorScheme.Border.Selection, 2);

		//Annotation
		public static readonly Brush AnnotationBackgroundBrush = new SolidBrush(Color.Parse("#F0F0F0"));
		public static readonly SolidBrush AnnotationCaptionBrush = Brushes.Black;
		public static readonly Font AnnotationCaptionFont = SmallFont;
		public static readonly Pen AnnotationBorderPen = new Pen(Colors.Black, 1);
		public static readonly Pen AnnotationSelectedBorderPen = new Pen(ColorScheme.Border.Selection, 2);
		public static readonly Brush AnnotationResizeHandleBackgroundBrush = Brushes.White;

        // Recommendations
        public static readonly Color RecommendationColor = Color.FromArgb(5, 149, 219, 255);
        /// <summary>
        /// This brush is built from RecommendationColor above; declared before that field, it would
        /// get the default Color value.
        /// </summary>
        public static readonly Brush RecommendationCountBackgroundBrush = new SolidBrush(RecommendationColor);
        public static readonly Font RecommendationCountFont = XxsFont;
        public static readonly Brush RecommendationCountTextBrush = new SolidBrush(Colors.White);
        public static readonly Color RecommendationFadingLayerColor = Color.FromArgb(5, 149, 219, 102);
        /// <summary>
        /// At width 6, the fading layer pen is wider than every other pen in this class.
        /// </summary>
        public static readonly Pen RecommendationFadingLayer = new Pen(RecommendationFadingLayerColor, 6);
	}
}
