/*
 * Shows a free-spin choice panel. Each button's name selects a set of wild multipliers and a spin
 * count, with fewer spins for higher multipliers. After one pick every listener is removed and the
 * choice is written into SlotLevel6 and the round's free-spin counts. The panel is destroyed after
 * 1.5 seconds, and free spins start at 2 seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class SlotLevel6FSChoose : MonoBehaviour {
	public GameObject chooseButtonsParent;
	public GameObject chooseAnm;

	List<Button> fsButtons = new List<Button>();
	void OnEnable() {
		transform.SetParent (TopUI.instance.transform);
		fsButtons.Clear ();
		fsButtons.AddRange (chooseButtonsParent.GetComponentsInChildren<Button> ());
		int n = chooseButtonsParent.GetComponentsInChildren<Button> ().Length;
		for (int i = 0; i < n; i++) {
			// Copies the index so each listener keeps its own button.
			int j = i;
			fsButtons [j].onClick.AddListener (() => {
				string btngName = fsButtons [j].name;
				ChooseAFreeSpin (btngName);
				PlayChooseAnm(fsButtons[j].transform);
			});
		}
		// In test mode the first button is picked at once, without the choice animation.
		if (Main.instance.isTestMode) {
			ChooseAFreeSpin (fsButtons[0].name);
		}
	}
	void ChooseAFreeSpin(string btnName){
		// Removing the listeners makes only the first click count.
		fsButtons.ForEach (btn => {
			btn.onClick.RemoveAllListeners();
		});
		int selFSTimes = 25;
		// Each name sets multipliers, chances and spins: "100" gives 100 at 0.35 for 3 spins, "5"
		// gives 3 or 5 for 23 spins, and any other name falls to the default of 1 or 2 for 30
		// spins.
		switch(btnName){
		case "100":
			SlotLevel6.instance.wildBets = new int[]{100};
			SlotLevel6.instance.wildBetsProbty = new float[]{0.35f};
			selFSTimes = 3;
			break;
		case "50":
			SlotLevel6.instance.wildBets = new int[]{30, 50};
			SlotLevel6.instance.wildBetsProbty = new float[]{0.35f, 0.35f};
			selFSTimes = 6;
			break;
		case "20":
			SlotLevel6.instance.wildBets = new int[]{15, 20};
			SlotLevel6.instance.wildBetsProbty = new float[]{0.35f, 0.35f};
			selFSTimes = 10;
			break;
		case "10":
			SlotLevel6.instance.wildBets = new int[]{8, 10};
			SlotLevel6.instance.wildBetsProbty = new float[]{0.35f, 0.2f};
			selFSTimes = 15;
			break;
		case "5":
			SlotLevel6.instance.wildBets = new int[]{3, 5};
			SlotLevel6.instance.wildBetsProbty = new float[]{0.35f, 0.2f};
			selFSTimes = 23;
			break;
		default:
			SlotLevel6.instance.wildBets = new int[]{1, 2};
			SlotLevel6.instance.wildBetsProbty = new float[]{0.5f, 0.2f};
			selFSTimes = 30;
			break;
		}
		OnChoosed (selFSTimes);
	}
	void PlayChooseAnm(Transform pos){
		pos.DOScale (1.1f, 0.6f).SetEase (Ease.OutBack);
		chooseAnm.transform.position = pos.position;
		chooseAnm.gameObject.SetActive (false);
		chooseAnm.gameObject.SetActive (true);
	}
	public void OnChoosed(int freeSpinTimes){
		BaseLevel.instance.aRoundReuslt.totalFreeSpins = freeSpinTimes;
		BaseLevel.instance.aRoundReuslt.nextFreeSpinTimes = freeSpinTimes;
		// Free spins start half a second after the panel is destroyed and the mask is closed.
		Extends.DelayMethod (GlobalTools.Instance, () => {
			Destroy(gameObject);
			TopUI.instance.CloseMask(0f, null);
		} , 1.5f);
		Extends.DelayMethod (GlobalTools.Instance, () => {
			BaseLevel.instance.AFreeSpinStart();
		} , 2.0f);
	}
}
