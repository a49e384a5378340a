// Stand-in for Unity's UnityEngine.Object: a destroyed object equals null.
namespace UnityEngine
{
    public class Object
    {
        internal string objectName = "";
        internal bool dead, doomed;

        // A component's name is its GameObject's.
        public string name
        {
            get => ((this as Component)?.go ?? this).objectName;
            set => ((this as Component)?.go ?? this).objectName = value;
        }

        // Deferred to the end of the current (between steps: the next) frame step.
        public static void Destroy(Object obj)
        {
            if (obj is null || obj.dead || obj.doomed) return;
            obj.doomed = true;
            Engine.doomed.Add(obj);
        }

        /// <summary>
        /// Here an object that is not a root keeps its whole root, with no warning; Unity warns
        /// that this works only for root GameObjects.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go is not null) go.Root.keep = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, false, default, default);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, true, position, rotation);

        public static implicit operator bool(Object o) => o is not null && !o.dead;
        public static bool operator ==(Object a, Object b) => a is null ? b is null || b.dead : b is null ? a.dead : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && dead;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";
    }
}
