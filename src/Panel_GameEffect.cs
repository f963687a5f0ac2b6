using UnityEngine;

/// <summary>
/// The layer of the game's effects, held by the HUD.
/// </summary>
public class Panel_GameEffect : MonoBehaviour
{
}
