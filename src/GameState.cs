using UnityEngine;

/// <summary>
/// NullState comes first, so it is the default value of a field.
/// </summary>
public enum GameState
{
    NullState,
    StartScreen,
    Tutorial,
    Gameplay,
    Revive,
    GameOver,
    Locations,
    Shop,
    FreeGift,
    Flash,
    CoinsGranted
}
