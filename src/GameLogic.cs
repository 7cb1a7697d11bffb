/*
 * Holds the game state. Awake fixes the window to 480x800, registers itself and a new Score in
 * GlobalData and subscribes StateChange. Start then enters Menu. Setting State raises
 * OnStateChange only on a real change, and StateChange activates the matching screen.
 */
using UnityEngine;

public class GameLogic : MonoBehaviour 
{
    public event GameStateChange OnStateChange;

    public GameState State
    {
        get
        {
            return _State;
        }
        set
        {
            if (_State != value)
            {
                GameState oldState = _State;
                _State = value;
                OnStateChange(oldState, _State);
            }
        }
    }
    private GameState _State;
    void Awake()
    {
        Screen.SetResolution(480, 800, false);

        GlobalData.Game = this;
        GlobalData.MyScore = new Score();

        // This subscription happens in Awake, before Start sets State, because the setter invokes
        // the event directly.
        OnStateChange += new GameStateChange(StateChange);


    }
    void Start()
    {
        State = GameState.Menu;
    }

    void StateChange(GameState oldState, GameState newState)
    {
        switch (newState)
        {
            case GameState.Menu:
                GlobalData.Menu.Activate();
                break;
            case GameState.Gameplay:
                GlobalData.GamePlay.Activate();
                break;
            case GameState.GameOver:
                GlobalData.GameOver.Activate();
                break;
            default:
                // Any other state is rolled back, which raises the event again with old and new
                // swapped.
                State = oldState;
                break;
        }
    }
}
