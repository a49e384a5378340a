namespace Fenralor.Utils.Serialization
{
    /// <summary>
    /// An entry drawn by a custom data drawer.
    /// </summary>
    public class DataEntry
    {
    }
}
