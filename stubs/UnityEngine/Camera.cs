// Stand-in for UnityEngine.Camera (Unity engine): no renderer; one screen pixel is one world unit
// and the screen's centre is the camera's position.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (var go in UnityHost.objects)
                {
                    var cam = go.GetComponent<Camera>();
                    if (cam != null && cam.isActiveAndEnabled) return cam;
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return new Vector3(position.x - Screen.width / 2f + transform.position.x, position.y - Screen.height / 2f + transform.position.y, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return new Vector3(position.x - transform.position.x + Screen.width / 2f, position.y - transform.position.y + Screen.height / 2f, position.z);
        }
    }
}
