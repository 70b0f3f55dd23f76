namespace GalneVan.Tools.SysMVPCommon
{
    /// <summary>
    /// Marks a class as a view of the model-view-presenter pattern. Every view handed to a
    /// presenter or loaded by the view manager implements it.
    /// </summary>
    public interface IView
    {
    }
}
