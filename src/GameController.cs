using UnityEngine;

/// <summary>
/// Runs a round of the game scene: starts it, then ticks the player and the items each frame.
/// </summary>
public class GameController : Singleton<GameController>
{
    public Player player;
    public MovePad movePad;
    public Transform startPoint;

    [HideInInspector]
    public STATE state;

    void Start()
    {
        player.Reset(startPoint);
        ItemManager.Instance.Reset();
        state = STATE.eBTL;
    }

    void Update()
    {
        player.Tick();
        ItemManager.Instance.Tick();
    }

    public enum STATE
    {
        eBTL,               /// battle
        ePOL
    }
}
