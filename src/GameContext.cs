using UnityEngine;

/// <summary>
/// The car prefabs, one per car of Car.cars, in the same order.
/// </summary>
public class GameContext : MonoBehaviour
{
    public static GameContext gameContext;
    public RCC_CarControllerV3[] prefabs;

    void Awake()
    {
        gameContext = this;
    }
}
