using System;

namespace Zenranix.Modeler.Microflows.Flows.ArrowRenderer
{
	/// <summary>
	/// Draw utility helper functions.
	/// </summary>
	internal static class DrawUtil
	{
		/// <summary>
		/// Method to convert degree to radian.
		/// </summary>
		/// <param name="angle">Angle value in degree which will need to be converted to radian.</param>
		/// <returns>Float value of converted radian.</returns>
		public static float DegreeToRadian(float angle)
		{
			// For example, 30 degrees gives pi/6, about 0.5236.
			return (float) (Math.PI * angle / 180.0);
		}
	}
}
