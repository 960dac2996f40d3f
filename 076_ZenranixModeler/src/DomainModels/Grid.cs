using System.Drawing;

namespace Zenranix.Modeler.DomainModels {
	/// <summary>
	/// Knows how to determine where to snap to its invisible grid.
	/// </summary>
	static class Grid {
		
		#region Constants

		/// <summary>
		/// Size of the grid.
		/// </summary>
		const int SIZE = 10;
		#endregion

		#region Methods

		/// <summary>
		/// Applies rounding through integer division.
		/// </summary>
		/// <param name="point">Point to snap.</param>
		public static Point Snap(Point point) {
			return new Point(Snap(point.X), Snap(point.Y));
		}

		/// <summary>
		/// Applies rounding through integer division.
		/// </summary>
		/// <param name="coordinate">Coordinate to snap.</param>
		public static int Snap(int coordinate) {
			// ensure the correct result for negative values of X and Y
			if (coordinate >= 0) {
				// Adding half a cell before truncating rounds to the nearest multiple of 10, e.g.
				// 14 becomes 10 and 15 becomes 20.
				coordinate += SIZE / 2;
			} else {
				// Integer division truncates toward zero, so negatives subtract half a cell
				// instead, e.g. -14 becomes -10 and -15 becomes -20.
				coordinate -= SIZE / 2;
			}
			return SIZE * (coordinate / SIZE);
		}
		#endregion
	}
}
