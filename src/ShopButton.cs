using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ShopButton : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        // ShowView is static, so the click needs no shop instance.
        gameObject.GetComponent<Button>().onClick.AddListener(ShopView.ShowView);
	}

    // Update is called once per frame
    void Update()
    {
    }
}
