/*
 * Lazily created component that persists across scenes and offers LoadEffect, which instantiates a
 * prefab from Resources under Effect/ and attaches it to a given transform.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResourcesMansger : MonoBehaviour
{
    static ResourcesMansger instance;

    public static ResourcesMansger Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("ResourcesManager").AddComponent<ResourcesMansger>();
                // Calling DontDestroyOnLoad on the component keeps its root GameObject alive
                // across scene loads.
                DontDestroyOnLoad(instance);
            }
            return instance;
        }
    }

    public const string effectPath = "Effect/";

    public Transform LoadEffect(string effectName, Transform trans, Vector3 localPosition)
    {
        // effectName is appended to the folder, so Fire loads Effect/Fire.
        GameObject go = GameObject.Instantiate(Resources.Load<GameObject>(effectPath + effectName));
        // Passing false keeps the prefab's local values; localPosition then places the effect
        // relative to trans.
        go.transform.SetParent(trans, false);
        go.transform.localPosition = localPosition;
        return go.transform;
    }

}
