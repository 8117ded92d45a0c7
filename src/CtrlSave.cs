using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on the HUD's Text. Each achievement is recorded once in PlayerPrefs and shown on that Text.
/// </summary>
public class CtrlSave : MonoBehaviour {

	public void CompleteAchievement07 () {
		Complete ("Achievement07");
	}

	public void CompleteAchievement08 () {
		Complete ("Achievement08");
	}

	void Complete (string key) {
		if (PlayerPrefs.GetInt (key) == 1) return;

		PlayerPrefs.SetInt (key, 1);
		GetComponent<Text> ().text = key + " complete";
	}
}
