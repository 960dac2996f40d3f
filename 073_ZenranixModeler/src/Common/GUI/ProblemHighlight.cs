/*
 * Draws error and warning markers for a document object and builds a matching context-menu entry.
 * Every member reads its counts from one active-problems manager, resolved once when the class
 * initializes. PaintProblemOutline draws a dashed rounded rectangle: red if there is any error,
 * otherwise orange. PaintProblemCounts draws up to two filled-circle badges, leftwards from an
 * anchor. GetContextMenuItems yields a submenu that leads to the error list, followed by a
 * separator. When both counts are zero, nothing is drawn and no menu items are yielded.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Eto.Forms;
using Zenranix.Common.Util;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using DpiUtil = Zenranix.Modeler.Theming.DpiUtil;

namespace Zenranix.Modeler.Common.GUI {

	public class ProblemHighlight { 
		private static readonly Font problemCountFont = StyleSheet.SmallFont;
		private static readonly Brush problemCountTextBrush = new SolidBrush(Color.White);

		private static readonly Color errorColor = Color.FromArgb(254, 47, 34);
		/// <summary>
		/// Alpha 128 draws the outline half-transparent, in dashes of 4 units on and 4 units off.
		/// </summary>
		private static readonly Pen errorHighlightPen = new Pen(Color.FromArgb(128, errorColor)) { DashStyle = DashStyle.Custom, DashPattern = new[] { 4F, 4F } };
		private static readonly Brush errorCountBackgroundBrush = new SolidBrush(errorColor);

		private static readonly Color warningColor = Color.FromArgb(254, 136, 7);
		private static readonly Pen warningHighlightPen = new Pen(Color.FromArgb(128, warningColor)) { DashStyle = DashStyle.Custom, DashPattern = new[] { 4F, 4F } };
		private static readonly Brush warningCountBackgroundBrush = new SolidBrush(warningColor);

		/// <summary>
		/// Resolved in the static initializer, so the service has to be registered before this
		/// class is first touched.
		/// </summary>
		private static readonly IActiveProblemsManager activeProblemsManager = ServiceLocator.Resolve<IActiveProblemsManager>();

		public static void PaintProblemOutline(Graphics graphics, IDocumentObject element, Rectangle bounds) {
			int errorCount = activeProblemsManager.GetActiveProblemCount(element, ProblemSeverity.Error);
			int warningCount = activeProblemsManager.GetActiveProblemCount(element, ProblemSeverity.Warning);
			if (errorCount > 0 || warningCount > 0) {
				GraphicsUtil.DrawRoundedRectangle(graphics, errorCount > 0 ? errorHighlightPen : warningHighlightPen, bounds, 3);
			}
		}

		public static void PaintProblemCounts(Graphics graphics, IDocumentObject element, Point anchorPoint, bool alignCenterX, Font overrideFont = null) {
			int errorCount = activeProblemsManager.GetActiveProblemCount(element, ProblemSeverity.Error);
			int warningCount = activeProblemsManager.GetActiveProblemCount(element, ProblemSeverity.Warning);
			if (errorCount == 0 && warningCount == 0) {
				return;
			}

			int x = anchorPoint.X;
			int y = anchorPoint.Y;
			Font font = overrideFont ?? problemCountFont;

			if (warningCount > 0) {
				// The warning badge is drawn at the anchor first. x then moves left by that
				// badge's diameter plus one DPI-aware pixel. For example, with an anchor at x=100,
				// a diameter of 12 and a one-pixel gap, the error badge is drawn against x=87.
				x -= PaintProblemCount(graphics, font, x, y, alignCenterX, warningCountBackgroundBrush, warningCount) + DpiUtil.DpiAware(1);
			}
			if (errorCount > 0) {
				PaintProblemCount(graphics, font, x, y, alignCenterX, errorCountBackgroundBrush, errorCount);
			}
		}

		private static int PaintProblemCount(Graphics graphics, Font font, int right, int centerY, bool alignCenterX, Brush backgroundBrush, int count) {
			string countText = $"{count}";
			SizeF size = graphics.MeasureString(countText, font);
			// The circle takes the larger side of the measured text, plus one pixel. For example,
			// text measuring 9 by 13 gives a diameter of 14.
			int diameter = (int)Math.Max(size.Width, size.Height) + 1;
			// With alignCenterX, the given right coordinate becomes the circle's center instead of
			// its right edge.
			int x = right - (alignCenterX ? diameter / 2 : diameter);
			int y = centerY - diameter / 2;
			Rectangle bounds = new Rectangle(x, y, diameter, diameter);
			graphics.FillEllipse(backgroundBrush, bounds);
			graphics.DrawString(countText, font, problemCountTextBrush, x + (diameter - size.Width) / 2 + 1, y + (diameter - size.Height) / 2 + 1);
			return diameter;
		}

		public static IEnumerable<MenuItemModel> GetContextMenuItems(IDocumentObject element) {
			int errorCount = activeProblemsManager.GetActiveProblemCount(element, ProblemSeverity.Error);
			int warningCount = activeProblemsManager.GetActiveProblemCount(element, ProblemSeverity.Warning);
			if (errorCount == 0 && warningCount == 0) {
				yield break;
			}

			// For 2 errors and 1 warning, the title reads "Found 2 errors and 1 warning", with the
			// error icon. With warnings only, the warning icon is used.
			yield return new SubMenuItemModel("Found " + EnumerableUtil.Separated(GetProblemsMenuTitleElements(errorCount, warningCount), " and "),
				new[] { new ActionMenuItemModel("Go to Error List", () => activeProblemsManager.GoToProblemsFor(element)) },
				errorCount > 0 ? EtoIcons.Error : EtoIcons.Warning);
			yield return new SeparatorMenuItemModel("");
		}

		private static IEnumerable<string> GetProblemsMenuTitleElements(int errorCount, int warningCount) {
			if (errorCount > 0) {
				// A count of exactly 1 uses the singular word.
				yield return $"{errorCount} {(errorCount == 1 ? "error" : "errors")}";
			}
			if (warningCount > 0) {
				yield return $"{warningCount} {(warningCount == 1 ? "warning" : "warnings")}";
			}
		}
	}

}
