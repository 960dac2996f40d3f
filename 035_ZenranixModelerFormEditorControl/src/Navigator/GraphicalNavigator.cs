/*
 * Chooses the next view to select when the user moves in a direction, using the edges of the
 * form's visible children. From an origin point it measures to the relevant wall of each parent,
 * child or sibling of the current view and keeps those within 90° of the direction. Among those it
 * prefers children of the current view, then candidates within 45°, then the nearest one. The hit
 * point is remembered, so repeated moves on the same axis start from it instead of from the
 * current view's wall, and Reset forgets it. If nothing qualifies, the selection stays put.
 */
using System;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.FormEditorControls.Navigator
{
	internal class GraphicalNavigator : INavigator
	{
		/// <summary>
		/// Read only while previousLocation has a value.
		/// </summary>
		private Direction previousDirection;
		private IntVector2? previousLocation;

		private IView SelectClosestInRange(IContainerView formView, IView current, Direction direction)
		{
			// The remembered point is used only for moves on the same axis as the last one, such
			// as Right after Left but not Up after Right.
			var location = previousLocation.HasValue && IsDirectionCompatible(previousDirection, direction)
				? previousLocation.Value
				: GetWallMiddle(current, DirectionToWall(direction));
			// Candidates sort first by being children of the current view, then by lying within
			// 45° of the direction, and then by distance from the origin to their hit point.
			var match =
				formView.GetVisibleChildren().Where(possibleSelection => IsStructureValid(current, possibleSelection))
					.Select(candidate => CreateCandidate(location, current, direction, candidate))
					.Where(c => c.AngleDistance <= Angle.HalfPi)
					.OrderByDescending(c => ReferenceEquals(c.Element.ContainerView, current))
					.ThenByDescending(c => c.AngleDistance <= Angle.Pi * 0.25)
					.ThenBy(c => c.Distance).FirstOrDefault();
			if (match != null)
			{
				// A corner hit is replaced by the middle of the hit wall, so the next move on this
				// axis starts from a central point rather than from the end of an edge.
				previousLocation = IsCorner(match.HitPoint, match.Element.Rectangle) ? GetWallMiddle(match.Element, match.Wall) : match.HitPoint;
				previousDirection = direction;
			}
			return match.Apply(s => s.Element);
		}

		private static IntVector2 GetWallMiddle(IView view, Wall wall)
		{
			return GetStart(view, wall).GetMiddle(GetEnd(view, wall));
		}

		private bool IsCorner(Point point, Rectangle rectangle)
		{
			return rectangle.GetTopRight() == point
					 || rectangle.GetTopLeft() == point
					 || rectangle.GetBottomLeft() == point
					 || rectangle.GetBottomRight() == point;
		}

		private static bool IsDirectionCompatible(Direction direction1, Direction direction2)
		{
			switch (direction1)
			{
				case Direction.Left:
				case Direction.Right:
					return direction2 == Direction.Left || direction2 == Direction.Right;
				case Direction.Up:
				case Direction.Down:
					return direction2 == Direction.Up || direction2 == Direction.Down;
				default:
					throw new ArgumentOutOfRangeException("direction1");
			}
		}

		private static Candidate CreateCandidate(Point location, IView current, Direction direction, IView candidate)
		{
			var candidateWall = GetCandidateWall(current, direction, candidate);
			var hitPoint = (IntVector2)DrawUtil.GetClosestPointOnLine(location, GetStart(candidate, candidateWall), GetEnd(candidate, candidateWall));
			var distance = (hitPoint - location).Length();
			// When the hit point equals the origin the direction is undefined, so the angle
			// distance is zero and the candidate passes the 90° filter.
			var angleDistance = (hitPoint - location).IsEmpty
				? Angle.Zero
				: Angle.Atan2(hitPoint - location).Distance(GetAngle(direction));
			return new Candidate(candidate, candidateWall, hitPoint, distance, angleDistance);
		}

		private static IntVector2 GetStart(IView element, Wall wall)
		{
			switch (wall)
			{
				case Wall.Left:
				case Wall.Top:
					return element.Rectangle.GetTopLeft();
				case Wall.Bottom:
					return element.Rectangle.GetBottomLeft();
				case Wall.Right:
					return element.Rectangle.GetTopRight();
				default:
					throw new InvalidOperationException();
			}
		}

		private static IntVector2 GetEnd(IView element, Wall wall)
		{
			switch (wall)
			{
				case Wall.Left:
					return element.Rectangle.GetBottomLeft();
				case Wall.Right:
				case Wall.Bottom:
					return element.Rectangle.GetBottomRight();
				case Wall.Top:
					return element.Rectangle.GetTopRight();
				default:
					throw new InvalidOperationException();
			}
		}

		private static bool IsStructureValid(IView current, IView possibleSelection)
		{
			// The current view itself is excluded; only its container, its own children and views
			// sharing its container qualify.
			if (Equals(current, possibleSelection)) return false;
			if (ReferenceEquals(current.ContainerView, possibleSelection)) return true;
			if (ReferenceEquals(possibleSelection.ContainerView, current)) return true;
			if (ReferenceEquals(possibleSelection.ContainerView, current.ContainerView)) return true;
			return false;
		}

		private static Wall GetCandidateWall(IView current, Direction direction, IView candidateElement)
		{
			// For a container that holds the current view, the opposite wall is used. Moving Right
			// then targets the parent's Right wall instead of its Left wall, so the move leaves
			// through the container's far side.
			var isParent = candidateElement is IContainerView && current.IsContainedBy((IContainerView)candidateElement);
			if (isParent)
			{
				return GetOppositeWall(DirectionToWall(direction));
			}
			return DirectionToWall(direction);
		}

		private static Wall GetOppositeWall(Wall wall)
		{
			// Relies on the Wall order Top, Right, Bottom, Left: adding 2 modulo 4 maps Top (0) to
			// Bottom (2) and Left (3) to Right (1).
			return (Wall)(((int)wall + 2) % 4);
		}

		private static Angle GetAngle(Direction direction)
		{
			// Angles follow screen coordinates, where Y grows downward, so Down is π/2 and Up is
			// 1.5π.
			switch (direction)
			{
				case Direction.Up:
					return Angle.Pi * 1.5;
				case Direction.Down:
					return Angle.HalfPi;
				case Direction.Left:
					return Angle.Pi;
				case Direction.Right:
					return Angle.Zero;
				default:
					throw new ArgumentOutOfRangeException("direction");
			}
		}

		private static Wall DirectionToWall(Direction direction)
		{
			// Maps a direction to the wall it reaches on a target, so moving Down meets a view's
			// Top wall. The same wall of the current view supplies the default origin.
			switch (direction)
			{
				case Direction.Down:
					return Wall.Top;
				case Direction.Left:
					return Wall.Right;
				case Direction.Right:
					return Wall.Left;
				case Direction.Up:
					return Wall.Bottom;
				default:
					throw new InvalidOperationException();
			}
		}

		public void Reset()
		{
			previousLocation = null;
		}

		public IView Navigate(IView selection, IContainerView formView, Direction direction)
		{
			var current = selection;
			// With no selection, the first view from GetChildren(true) is returned without any
			// measuring.
			if (current == null)
				return formView.GetChildren(true).FirstOrDefault();
			var match = SelectClosestInRange(formView, current, direction);
			if (match == null)
				return current;
			return match;
		}

		public void Paint(Graphics graphics)
		{
		}

		public Point? GetFocusLocation()
		{
			// Null before any match and after Reset.
			return (Point?)previousLocation;
		}

		[System.Diagnostics.DebuggerDisplay("Element={Element}, Distance={Distance}, AngleDistance={AngleDistance}, HitPoint={HitPoint}, Wall={Wall}")]
		private class Candidate
		{
			public Candidate(IView candidate, Wall candidateWall, IntVector2 hitPoint, double distance, Angle angleDistance)
			{
				Element = candidate;
				Wall = candidateWall;
				HitPoint = hitPoint;
				Distance = distance;
				AngleDistance = angleDistance;
			}

			public IView Element { get; private set; }
			public Wall Wall { get; private set; }
			public IntVector2 HitPoint { get; private set; }
			public double Distance { get; private set; }
			public Angle AngleDistance { get; private set; }
		}

		/// <summary>
		/// GetOppositeWall depends on this member order.
		/// </summary>
		private enum Wall
		{
			Top,
			Right,
			Bottom,
			Left,
		}
	}
}
