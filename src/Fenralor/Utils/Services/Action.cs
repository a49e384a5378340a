namespace Fenralor.Utils.Services
{
    /// <summary>
    /// A state of an entity's behaviour: active between OnActivate and OnDeactivate.
    /// </summary>
    public abstract class Action : Nodes.Node
    {
        /// <summary>
        /// Called when the state is entered.
        /// </summary>
        public virtual void OnActivate()
        {
        }

        /// <summary>
        /// Called when the state is left.
        /// </summary>
        public virtual void OnDeactivate()
        {
        }

        protected override void OnNodeActivate()
        {
            this.OnActivate();
        }

        protected override void OnNodeDeactivate()
        {
            this.OnDeactivate();
        }
    }
}
