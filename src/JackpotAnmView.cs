/*
 * Shows a jackpot result panel loaded through AnmView behind a mask. The first press of the OK
 * button only sets a skip flag; a second press closes the panel and calls BaseLevel's
 * JackpotGameEnd. ShowView sets the static instance and stores the credits, so it has to run
 * first.
 */
using UnityEngine;
using UnityEngine.UI;
using ZenvoVex;
using DG.Tweening;

public class JackpotAnmView : MonoBehaviour
{
	public static JackpotAnmView instance;
	public const string viewPath = "Modules/JackpotView/JackpotAnmView";
	public Button okButton;
	public Text totalWinCredits;
	private float winCredits;


	void Awake()
	{
	}
	// Use this for initialization
	void Start()
	{
		Init();
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	private bool isSkiped;
	private void Init()
	{
		okButton.onClick.AddListener(ClickButton);
	}

	private void ClickButton ()
	{
		// The first click only marks the panel as skipped, so collecting always takes two clicks.
		if (isSkiped) {
			CollectCredits();
		} else {
			SkipAnm();
		}
	}

	private void SkipAnm()
	{
		isSkiped = true;
		
	}
	public void CollectCredits()
	{
		CloseView();
		BaseLevel.instance.JackpotGameEnd();
	}

	public static void ShowView(float credits)
	{
		AnmView.instance.ShowMask(AUILayer.defMaskAlpha);
		instance = AnmView.instance.LoadAnm<JackpotAnmView>(viewPath);
		instance.winCredits = credits;

	}

	public void CloseView()
	{
		AnmView.instance.CloseMask(0, null);
		Destroy(gameObject);
	}
}
