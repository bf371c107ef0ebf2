/*
 * Runs one theme button in the shop. On Awake it reads the price, loads the saved unlock flag and
 * shows either the price or the choose/active label. It then restyles every theme button so only
 * the selected theme is marked active. Clicking an unlocked theme selects it. Clicking a locked
 * one spends coins and saves when the total covers the cost, or otherwise opens the Shop state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopHelper : MonoBehaviour {

	/// <summary>
	/// Only the first button to wake is stored here, and later buttons are not destroyed.
	/// </summary>
	public static ShopHelper instance = null;                
	public GameTheme contentIdentifier;
	public GameObject priceContainer;
	public GameObject buttonActiveText;
	public GameObject buttonChooseText;
	public bool unlocked;
	public bool selected;
	public int cost;

	// Use this for initialization
	void Awake () {

		if (instance == null) { instance = this; }
		RefreshShop ();
	}

	/// <summary>
	/// ParseCost runs before RetrieveUnlockedContent, so it checks the Inspector value of unlocked;
	/// the saved value replaces it afterwards.
	/// </summary>
	void RefreshShop () {
		selected = false;
		ParseCost();	
		RetrieveUnlockedContent ();
		ToggleToUnlock ();
		RefreshButtons ();
	}

	public void ParseCost () {
		if (!unlocked) {
			// A failed parse leaves cost at 0 and logs an error.
			if (int.TryParse (priceContainer.GetComponentInChildren<Text> ().text, out cost)) {
		} else {
				Debug.Log("Error while parsing cost from: " + contentIdentifier);
		}
		}
	}

	void RetrieveUnlockedContent () {
		unlocked = SaveController.instance.LoadUnlock (contentIdentifier.ToString ());
	}

	void ToggleToUnlock () {
		// An item with cost 0 is treated as unlocked and its price is hidden.
		if (unlocked || cost == 0)
        {
			unlocked = true;
			priceContainer.SetActive (false);
		}
        else
        {
			buttonActiveText.SetActive (false);
			buttonChooseText.SetActive (false);
			priceContainer.SetActive (true);
		}
	}

	void RefreshButtons () {

		// Every ShopHelper in the scene is restyled. Locked buttons that are not selected keep
		// their current sprite and show neither label.
		foreach (ShopHelper shopButton in FindObjectsOfType(typeof(ShopHelper)) as ShopHelper[]) {
			if (shopButton.contentIdentifier == ThemeManager.instance.selectedTheme) {
				shopButton.selected = true;
				shopButton.buttonActiveText.SetActive (true);
				shopButton.buttonChooseText.SetActive (false);
				shopButton.GetComponent<Image> ().sprite = CanvasManager.instance.orangeButtonImage;
			} else {
				shopButton.selected = false;
				shopButton.buttonActiveText.SetActive (false);
				shopButton.buttonChooseText.SetActive (false);
				if (shopButton.unlocked) {
					shopButton.GetComponent<Image> ().sprite = CanvasManager.instance.whiteButtonImage;
					shopButton.buttonChooseText.SetActive (true);
				}
			}
		}
	}

	public void OnContainerClick () {

		// Clicking the selected theme does nothing.
		if (selected == true) { return; }
		if (unlocked == true) {
			SoundManager.instance.PlaySingle (SoundManager.instance.buttonClickSound);
			ThemeManager.instance.SetGameTheme (contentIdentifier);
			UnlockContent ();
		} else {
			if (SaveController.instance.totalCoins >= cost) {
				SoundManager.instance.PlaySingle (SoundManager.instance.freeGiftSound);
				SaveController.instance.totalCoins -= cost;
				SaveController.instance.SaveData ();
				ThemeManager.instance.SetGameTheme (contentIdentifier);
				if (Application.systemLanguage == SystemLanguage.Arabic) { GameObject.Find ("Currency").GetComponent<Text> ().font = CanvasManager.instance.arialFont; }
				GameObject.Find ("Currency").GetComponent<Text> ().text = "" + SaveController.instance.totalCoins;
				SoundManager.instance.PlaySingle (null);
				UnlockContent ();
			} else {
				// Without enough coins the player is sent to the Shop state instead.
				GameManager.instance.SetGameState (GameState.Shop);
			}
		}
	}

	/// <summary>
	/// Saves the unlock under the theme enum's name and then refreshes every button, so the new
	/// theme shows as selected.
	/// </summary>
	void UnlockContent () {

		ThemeManager.instance.SetGameTheme (contentIdentifier);
		selected = true;
		unlocked = true;
		RefreshButtons ();
		SaveController.instance.SaveUnlock (true, contentIdentifier.ToString ());
		ToggleToUnlock ();
    }
}
