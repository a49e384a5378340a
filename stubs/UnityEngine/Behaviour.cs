// Stand-in for Unity's Behaviour.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool on = true, awoken, enableSent, started;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (value) Engine.Wake(this);
                else Engine.Sleep(this);
            }
        }

        // The player loop's messages for the engine's own behaviours (e.g. Animation's "Update").
        internal virtual void OnEngine(string message)
        {
        }
    }
}
