// Stand-in for UnityEngine.Object (Unity engine): names, fake-null after Destroy, Destroy,
// DontDestroyOnLoad and Instantiate. The work is done by UnityHost.
namespace UnityEngine
{
    public class Object
    {
        private string objectName = "";
        internal bool isDestroyed;

        public string name
        {
            get { return this is Component c && c.go != null ? c.go.name : objectName; }
            set
            {
                if (this is Component c && c.go != null) c.go.name = value;
                else objectName = value ?? "";
            }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.isDestroyed;
            bool bNull = ReferenceEquals(b, null) || b.isDestroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object other)
        {
            if (other == null) return this == null;
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            // This stub gives the short type name; Unity prints the namespace-qualified one, such
            // as UnityEngine.GameObject.
            return name + " (" + GetType().Name + ")";
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            UnityHost.Destroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keptOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return UnityHost.Instantiate(original, null, false);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return UnityHost.Instantiate(original, parent, false);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return UnityHost.Instantiate(original, parent, worldPositionStays);
        }
    }
}
