/*
 * Range kinds All, First and Custom, implicitly numbered 0, 1 and 2.
 */
namespace Zenranix.Modeler.Microflows.Actions {
    public enum RangeTypeEnum {
        All,
        First,
        Custom
    }
}
