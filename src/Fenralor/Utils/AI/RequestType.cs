namespace Fenralor.Utils.AI
{
    /// <summary>
    /// Simple enum to allow different types of requests.
    /// </summary>
    public enum RequestType {Drop, Engage, Attack}
}
