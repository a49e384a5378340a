namespace Fenralor.Utils.Services.Internal
{
    /// <summary>
    /// Non-generic marker of the service factories, so that locators can hold them together.
    /// </summary>
    public interface IServiceFactory
    {
    }
}
