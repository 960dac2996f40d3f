/*
 * Kinds of step a merge plan item can take, including conflict and head-based choices.
 */
namespace Zenranix.Modeler.MergeLib.UnitsAlgorithm
{
    public enum MergeItemType
    {
        UseHeadContents,
        UseHeadContainer,
        AddFromHead,
        Delete,
        MergeContents,
        Conflict,
        DeleteContainerAdd,
        AddDeleteContainer
    }
}
