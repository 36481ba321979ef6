#pragma warning disable 0618
using Misc;

using UnityEngine;
using Data;

/// <summary>
/// Carries one setting, activeDis, which defaults to 0.
/// </summary>
public class AbsorbCoins : MonoBehaviour {
	public int activeDis = 0;
}
