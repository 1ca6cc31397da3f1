using UnityEngine;

/// <summary>
/// Empty MonoBehaviour; it has no behaviour yet beyond being attachable to a GameObject.
/// </summary>
public class MiniGame_PiggyRun : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
