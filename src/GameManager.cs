/*
 * Stores the active level in one static field readable from anywhere.
 */
using UnityEngine;

public class GameManager
{
    public static Level ActiveLevel;
}
