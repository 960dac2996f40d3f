/*
 * Collects distinct log messages under a lock, but only while Enabled is set. ToString prints them
 * sorted, one per line.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Zenranix.Modeler.Storage;

public class DatabaseLog : IDatabaseLog
{
	private readonly object lockObject = new object();
	/// <summary>
	/// This is a set, so a message added twice is kept once.
	/// </summary>
	private readonly HashSet<string> messages = new HashSet<string>();

	public bool Enabled { private get; set; }

	public bool IsEmpty
	{
		get
		{
			lock (lockObject)
			{
				return messages.Count == 0;
			}
		}
	}

	public void Add(string msg)
	{
		// Enabled is read outside the lock. With it false, which is the default, Add drops
		// messages silently.
		if (Enabled)
		{
			lock (lockObject)
			{
				messages.Add(msg);
			}
		}
	}

	public override string ToString()
	{
		lock (lockObject)
		{
			var stringBuilder = new StringBuilder();
			// Messages are sorted by the default string comparer, so the output order does not
			// depend on the order in which they were added.
			foreach (var message in messages.OrderBy(m => m))
			{
				stringBuilder.AppendLine(message);
			}

			return stringBuilder.ToString();
		}
	}
}
