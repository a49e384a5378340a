using Fenralor.Utils.Services;

namespace Fenralor.Utils.Users
{
    /// <summary>
    /// The service that holds the user.
    /// </summary>
    public interface IUserService : IService
    {
    }
}
