using UnityEngine;

/// <summary>
/// Sits on a scope prefab; the air-gun outfit stores it for the game.
/// </summary>
public class ScopeAimTime : MonoBehaviour {
}
