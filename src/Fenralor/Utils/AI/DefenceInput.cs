namespace Fenralor.Utils.AI
{
    /// <summary>
    /// The defence an entity is asked to make.
    /// </summary>
    public enum DefenceInput
    {
        None,
        Defend,
    }
}
