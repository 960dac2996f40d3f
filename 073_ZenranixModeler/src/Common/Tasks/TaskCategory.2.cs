/*
 * A named, weighted group of tasks, built by TaskRegistry when it lists its categories. Equality
 * and hashing use only the name, so two categories with the same name are equal whatever their
 * weight or tasks.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Common.Tasks
{
    public class TaskCategory
    {
        private readonly string name;
        private readonly float weight;
        private readonly IList<Task> tasks;

        public TaskCategory(string name, float weight)
        {
            this.name = name;
            this.weight = weight;
            tasks = new List<Task>();
        }

        public float Weight => weight;

        public IEnumerable<Task> Tasks => tasks;

        public string Name => name;

        public void AddTask(Task task)
        {
            this.tasks.Add(task);
        }

        public void ClearTasks()
        {
            this.tasks.Clear();
        }

        /// <summary>
        /// The static object.Equals handles a null name on either side.
        /// </summary>
        private bool Equals(TaskCategory other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Equals(other.name, name);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The exact type is required, so an instance of a subclass never equals a
            // TaskCategory.
            if (obj.GetType() != typeof(TaskCategory))
            {
                return false;
            }

            return Equals((TaskCategory) obj);
        }

        public override int GetHashCode()
        {
            // A null name hashes to 0, which agrees with Equals treating two null names as equal.
            if (name == null)
            {
                return 0;
            }

            return name.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
