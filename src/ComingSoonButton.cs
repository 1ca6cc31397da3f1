using UnityEngine;
using UnityEngine.UI;

public class ComingSoonButton : MonoBehaviour
{
    // Use this for initialization
	void Start () {
		GetComponent<Button>().onClick.AddListener(ComingSoonView.ShowView);
	}
}
