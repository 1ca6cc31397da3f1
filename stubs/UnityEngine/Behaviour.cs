// Stand-in for UnityEngine.Behaviour (Unity engine): enabling calls OnEnable and OnDisable.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        [SerializeField]
        private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                UnityHost.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && go != null && go.activeInHierarchy; } }
    }
}
