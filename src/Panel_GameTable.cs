using UnityEngine;

/// <summary>
/// A table's cloth shown on a shop or package card.
/// </summary>
public class Panel_GameTable : MonoBehaviour
{
}
