// The namespace of the behaviours; WaveService imports it.
namespace Fenralor.Utils.Behaviours
{
}
