// The namespace of the shared helpers; WaveService imports it.
namespace Fenralor.Utils.Shared
{
}
