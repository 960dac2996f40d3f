using System;

namespace Zenranix.Modeler.Utility
{
	/// <summary>
	/// An angle in radians. Directions follow screen coordinates (Y grows downward), so a vector
	/// pointing down has angle half pi.
	/// </summary>
	public readonly struct Angle : IEquatable<Angle>, IComparable<Angle>
	{
		public static readonly Angle Zero = new Angle(0);
		public static readonly Angle HalfPi = new Angle(Math.PI / 2);
		public static readonly Angle Pi = new Angle(Math.PI);

		private Angle(double radians)
		{
			Radians = radians;
		}

		public double Radians { get; }

		public static Angle FromRadians(double radians) => new Angle(radians);

		/// <summary>
		/// The direction of the vector, in (-pi, pi].
		/// </summary>
		public static Angle Atan2(IntVector2 vector) => new Angle(Math.Atan2(vector.Y, vector.X));

		/// <summary>
		/// The smaller way round the circle between the two angles, in [0, pi].
		/// </summary>
		public Angle Distance(Angle other)
		{
			var difference = Math.Abs(Radians - other.Radians) % (2 * Math.PI);
			return new Angle(difference > Math.PI ? 2 * Math.PI - difference : difference);
		}

		public static Angle operator *(Angle angle, double factor) => new Angle(angle.Radians * factor);

		public static Angle operator *(double factor, Angle angle) => new Angle(angle.Radians * factor);

		public static Angle operator +(Angle a, Angle b) => new Angle(a.Radians + b.Radians);

		public static Angle operator -(Angle a, Angle b) => new Angle(a.Radians - b.Radians);

		public static bool operator <(Angle a, Angle b) => a.Radians < b.Radians;

		public static bool operator >(Angle a, Angle b) => a.Radians > b.Radians;

		public static bool operator <=(Angle a, Angle b) => a.Radians <= b.Radians;

		public static bool operator >=(Angle a, Angle b) => a.Radians >= b.Radians;

		public static bool operator ==(Angle a, Angle b) => a.Equals(b);

		public static bool operator !=(Angle a, Angle b) => !a.Equals(b);

		public int CompareTo(Angle other) => Radians.CompareTo(other.Radians);

		public bool Equals(Angle other) => Radians.Equals(other.Radians);

		public override bool Equals(object obj) => obj is Angle other && Equals(other);

		public override int GetHashCode() => Radians.GetHashCode();

		public override string ToString() => $"{Radians} rad";
	}
}
