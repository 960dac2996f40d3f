/*
 * Path step for an object created by a change, showing the created object's ID as its new value.
 */
using System;

namespace Zenranix.Modeler.VersionControl.Diffing.Properties
{
    public class CreatedObjectSequenceStep : SequenceStep
    {
        public CreatedObjectSequenceStep(Guid createID,
            SequenceStep previous,
            string name) : base(previous)
        {
            Name = name;
            NewValue = createID.ToString();
        }
    }
}
