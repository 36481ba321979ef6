using UnityEngine;

/// <summary>
/// Button purchase kinds, numbered 0 to 5.
/// </summary>
public enum TypeButtonPay {
	None = 0,
	Unlock = 1,
	Upgrade = 2,
	Reborn = 3,
	QuickUpgrade = 4,
	QuickReborn = 5
}
