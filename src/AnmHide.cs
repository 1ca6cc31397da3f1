/*
 * Hides its GameObject a set time after each enable, by scheduling a delayed call through Unity's
 * Invoke.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AnmHide : MonoBehaviour
{
	public float delayTime;

	public AnmHide()
	{
	}

	private void Start()
	{
	}

	public void OnEnable()
	{
		// Invoke finds Hide by its name string, so renaming that method silently stops the hide.
		base.Invoke("Hide", this.delayTime + 0.05f);
	}

	private void Update()
	{
	}

	private void Hide()
	{
		base.gameObject.SetActive(false);
	}
}
