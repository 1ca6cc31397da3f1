/*
 * Test component: its own Button starts a quick game on a new MutiPlayRoom, and btn2 calls
 * ShowLeader on a shared instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestButton : MonoBehaviour {

    Button btn;
    public Button btn2;

	// Use this for initialization
	void Start ()
    {
        // btn is read from this same GameObject, so the component must sit on an object that
        // carries a Button.
        btn = GetComponent<Button>();
        btn.onClick.AddListener(TestFunc);
        btn2.onClick.AddListener(TestFunc2);
    }

    // Update is called once per frame
    void Update ()
    {
		
	}

    void TestFunc()
    {
        MutiPlayRoom multiRoom = new MutiPlayRoom();
        multiRoom.QuickStartGame();
    }

    void TestFunc2()
    {
        MGooglePlay.Instance.ShowLeader();
    }
}
