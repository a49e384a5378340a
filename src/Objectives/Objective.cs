namespace Objectives
{
    /// <summary>
    /// An objective the player works on.
    /// </summary>
    public class Objective
    {
    }
}
