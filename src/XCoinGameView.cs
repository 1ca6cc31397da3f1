using UnityEngine;

/// <summary>
/// The view path is empty and ShowView does nothing, so this view cannot be opened yet.
/// </summary>
public class XCoinGameView : MonoBehaviour {

	public static XCoinGameView instance;
	public const string viewPath = "";

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public static void ShowView()
	{

	}
}
