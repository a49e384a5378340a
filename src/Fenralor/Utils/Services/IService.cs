namespace Fenralor.Utils.Services
{
    /// <summary>
    /// Marker interface for every object a service locator serves.
    /// </summary>
    public interface IService
    {
    }
}
