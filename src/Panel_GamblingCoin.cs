using UnityEngine;

/// <summary>
/// The stake of a wager game, shown by the HUD.
/// </summary>
public class Panel_GamblingCoin : MonoBehaviour
{
}
