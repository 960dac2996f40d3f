/*
 * Holds a named, weighted category and the tasks added to it, in order. Equality and the hash code
 * depend only on Name, so two categories with the same name but different weights are equal.
 * Equals(object) also requires the exact TaskCategory type, so a derived instance never matches.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Common.Tasks
{
	public class TaskCategory
	{
		private readonly IList<Task> tasks;

		public TaskCategory(string name, float weight)
		{
			Name = name;
			Weight = weight;
			tasks = new List<Task>();
		}

		public float Weight { get; }
		public string Name { get; }

		public IEnumerable<Task> Tasks => tasks;

		public void AddTask(Task task)
		{
			tasks.Add(task);
		}

		public void ClearTasks() => tasks.Clear();

		private bool Equals(TaskCategory other)
		{
			if (other is null)
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			return Equals(other.Name, Name);
		}

		public override bool Equals(object obj)
		{
			if (obj is null)
			{
				return false;
			}

			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			if (obj.GetType() != typeof(TaskCategory))
			{
				return false;
			}

			return Equals((TaskCategory) obj);
		}

		public override int GetHashCode() => Name?.GetHashCode() ?? 0;
		public override string ToString() => Name;
	}
}
