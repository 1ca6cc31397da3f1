/*
 * Declares a MonoBehaviour whose constructor, Start, Update and Play all have empty bodies.
 */
using UnityEngine;
using DG.Tweening;

public class ACardAnm : MonoBehaviour
{
	public ACardAnm()
	{

	}

	void Start ()
    {

    }

    void Update ()
    {
	
	}

    public void Play()
    {
      
    }
}
