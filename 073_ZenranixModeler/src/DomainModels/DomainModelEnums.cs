/*
 * Declares domain-model enums for action timing, cardinality, connection sides, deleting behavior,
 * environment type and event type. Most values are explicit, and some carry Description display
 * text.
 */
#nullable disable

namespace Zenranix.Modeler.DomainModels
{
	public enum ActionMoment
	{
		Before = 0,
		After = 1
	}

	public enum Cardinality
	{
		One = 0,
		Many = 1
	}

	/// <summary>
	/// ConnectionSide is internal, while the other enums here are public.
	/// </summary>
	internal enum ConnectionSide
	{
		Left = 0,
		Right = 1,
		Top = 2,
		Bottom = 3
	}

	public enum DeletingBehavior
	{
		DeleteMeAndReferences = 0,
		DeleteMeButKeepReferences = 1,
		DeleteMeIfNoReferences = 2
	}

	public enum EnvironmentType
	{
		Production = 0,
		[System.ComponentModel.Description("Free App")]
		Sandbox = 1,
		[System.ComponentModel.Description("Non-Production")]
		NonProduction = 2,
		Unknown = 3
	}

	public enum EventType
	{
		Create = 0,
		Commit = 1,
		Delete = 2,
		[System.ComponentModel.Description("Rollback")]
		RollBack = 3
	}
}
