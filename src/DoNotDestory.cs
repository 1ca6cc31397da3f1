/*
 * Keeps the GameObject carrying this component alive across scene loads by calling
 * DontDestroyOnLoad in Awake.
 */
using UnityEngine;

public class DoNotDestory : MonoBehaviour
{
	public DoNotDestory()
	{

	}

	void Awake ()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
    
    }

    void Update ()
    {
	
	}
}
