namespace Game
{
    public class HitPropertiesInfo
    {
        public HitPropertiesInfo(bool stunning, bool interrupting, bool blockBreaking)
        {
            Stunning = stunning;
            Interrupting = interrupting;
            BlockBreaking = blockBreaking;
        }

        public bool Stunning { get; private set; }
        public bool Interrupting { get; private set; }
        public bool BlockBreaking { get; private set; }
    }
}
