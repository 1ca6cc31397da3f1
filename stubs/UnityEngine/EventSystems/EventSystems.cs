// Stand-in for UnityEngine.EventSystems (Unity engine): UIBehaviour, the pointer-down handler and
// its event data.
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public class PointerEventData
    {
    }
}
