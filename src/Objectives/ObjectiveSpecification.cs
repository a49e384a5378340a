namespace Objectives
{
    /// <summary>
    /// The specification an objective is made from.
    /// </summary>
    public class ObjectiveSpecification
    {
    }
}
