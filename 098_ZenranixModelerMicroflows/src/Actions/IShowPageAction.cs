namespace Zenranix.Modeler.Microflows.Actions
{
    /// <summary>
    /// A microflow action that ends by showing a page in the client (a chosen page or the home
    /// page); a microflow with a URL should end only through such actions.
    /// </summary>
    public interface IShowPageAction
    {
    }
}
