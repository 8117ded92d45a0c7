/// <summary>
/// The value is the animator layer index of the weapon. HAND is bare hands.
/// </summary>
public enum WEAPONTYPE {
	HAND,
	AXE,
	GUN
}
