namespace Fenralor.Utils.Services
{
    /// <summary>
    /// A condition of an entity's behaviour: guards a transition between states of Actions.
    /// </summary>
    public abstract class Rule : Nodes.LinkCondition
    {
        /// <summary>
        /// Gets the name shown for this rule.
        /// </summary>
        public virtual string DisplayName { get { return this.GetType().Name; } }
    }
}
