using System;
using System.Drawing;

namespace Zenranix.Modeler.Utility
{
	/// <summary>
	/// A point or offset with integer coordinates (screen coordinates: Y grows downward), also used
	/// as a (column, row) location in a table. Converts to and from <see cref="Point"/>.
	/// </summary>
	public readonly struct IntVector2 : IEquatable<IntVector2>
	{
		public IntVector2(int x, int y)
		{
			X = x;
			Y = y;
		}

		public int X { get; }

		public int Y { get; }

		public bool IsEmpty => X == 0 && Y == 0;

		public double Length() => Math.Sqrt((double)X * X + (double)Y * Y);

		/// <summary>
		/// The point halfway to the other one, rounded toward zero.
		/// </summary>
		public IntVector2 GetMiddle(IntVector2 other) => new IntVector2((X + other.X) / 2, (Y + other.Y) / 2);

		public static IntVector2 operator +(IntVector2 a, IntVector2 b) => new IntVector2(a.X + b.X, a.Y + b.Y);

		public static IntVector2 operator -(IntVector2 a, IntVector2 b) => new IntVector2(a.X - b.X, a.Y - b.Y);

		public static IntVector2 operator /(IntVector2 a, int divisor) => new IntVector2(a.X / divisor, a.Y / divisor);

		public static readonly IntVector2 Zero = new IntVector2(0, 0);

		public static bool operator ==(IntVector2 a, IntVector2 b) => a.Equals(b);

		public static bool operator !=(IntVector2 a, IntVector2 b) => !a.Equals(b);

		public static implicit operator IntVector2(Point point) => new IntVector2(point.X, point.Y);

		public static implicit operator Point(IntVector2 vector) => new Point(vector.X, vector.Y);

		public static explicit operator IntVector2(PointF point) =>
			new IntVector2((int)Math.Round(point.X), (int)Math.Round(point.Y));

		public bool Equals(IntVector2 other) => X == other.X && Y == other.Y;

		public override bool Equals(object obj) => obj is IntVector2 other && Equals(other);

		public override int GetHashCode() => unchecked(X * 397 ^ Y);

		public override string ToString() => $"({X}, {Y})";
	}
}
