// Stand-in for the "Simple Health Bar" UI asset: only UpdateBar, which keeps the bar's fill.
using UnityEngine;

public class SimpleHealthBar : MonoBehaviour {
	public float fill = 1.0f;

	public void UpdateBar (float currentValue, float maxValue) {
		fill = currentValue / maxValue;
	}
}
