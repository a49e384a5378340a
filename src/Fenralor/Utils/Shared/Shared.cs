// A namespace WaveService imports; it holds no types.
namespace Fenralor.Utils.Shared
{
}
