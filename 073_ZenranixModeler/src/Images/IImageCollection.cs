namespace Zenranix.Modeler.Images
{
    /// <summary>
    /// An image collection document (MxImageCollection).
    /// </summary>
    public interface IImageCollection
    {
    }
}
