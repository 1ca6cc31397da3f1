using UnityEngine;

public class OnSaleButton : MonoBehaviour
{
    /// <summary>
    /// This button has no behaviour of its own.
    /// </summary>
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
