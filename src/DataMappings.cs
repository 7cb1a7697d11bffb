/*
 * Shared value types: enums for level, scene and gameplay states and for wall side, a delegate
 * carrying old and new game state, and an activate/deactivate interface.
 */
using UnityEngine;

public enum LevelState
{
    Play = 0,
    Pause = 1,
    Fail = 2,
    Win = 3
}



/* Scene changing... */
public enum GameState
{
    Sleep = 0,
    Menu = 1,
    Gameplay = 2,
    GameOver = 3
}
public delegate void GameStateChange(GameState oldState, GameState newState);

public enum GamePlayState
{
    Play = 0,
    Pause = 1,
    Dead = 2
}

public enum WallSide
{
    left = 0,
    right = 1
}

public interface IActiveObject
{
    void Activate();   
    void Deactivate();
}
