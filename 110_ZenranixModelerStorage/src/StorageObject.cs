/*
 * Base for stored model objects. Each object starts with a new random ID, and HasSpecificID
 * becomes true only once the ID setter runs, which DeterministicIDFixer checks. The hash code
 * follows the ID. The debugger label uses a Name or Documentation property when the type has one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;

namespace Zenranix.Modeler.Storage;

#nullable enable

[DebuggerDisplay("{DebuggerDisplay, nq}")]
public abstract class StorageObject : IStorageObject
{
	private Guid id = Guid.NewGuid();

	[Browsable(false)]
	public Guid ID
	{
		get => id;
		set
		{
			id = value;
			// Setting any value, even the current one, marks the ID as specific.
			HasSpecificID = true;
		}
	}

	[Browsable(false)]
	public bool HasSpecificID { get; private set; }

	[Browsable(false)]
	public virtual string DebuggerDisplay => $"{DebuggerName} ({GetType().Name})";

	public IEnumerable<TChild> GetAllStorageObjects<TChild>() where TChild : class, IStorageObject
	{
		return StorageUtil.GetAllStorageObjects<TChild>(this);
	}

	private string DebuggerName
	{
		get
		{
			try
			{
				// Looked up by reflection on the runtime type; Name takes precedence over
				// Documentation.
				var nameProperty = GetType().GetProperty("Name") ?? GetType().GetProperty("Documentation");
				if (nameProperty != null && nameProperty.CanRead)
				{
					return (string)nameProperty.GetValue(this, null);
				}
			}
			catch (TargetInvocationException)
			{
			}

			// Falls back to the first five characters of the ID, so an ID starting 12345678 shows
			// as 12345.
			return ID.ToString().Substring(0, 5);
		}
	}

	/// <summary>
	/// Brings an object stored by an older version up to date once it and its whole unit are loaded;
	/// returns whether it changed anything.
	/// </summary>
	protected virtual bool Convert()
	{
		return false;
	}

	internal bool ConvertAfterLoad()
	{
		return Convert();
	}

	public override int GetHashCode()
	{
		// Changing ID while the object is in a hash-based collection changes its hash, and the
		// object can no longer be found there.
		return ID.GetHashCode();
	}
}
