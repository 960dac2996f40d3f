/*
 * Path step for an object removed by a change, showing the deleted object's ID as its base value.
 */
using System;

namespace Zenranix.Modeler.VersionControl.Diffing.Properties
{
    public class DeletedObjectSequenceStep : SequenceStep
    {
        public DeletedObjectSequenceStep(
            Guid deleteID,
            SequenceStep previous,
            string name) : base(previous)
        {
            Name = name;
            BaseValue = deleteID.ToString();
        }
    }
}
