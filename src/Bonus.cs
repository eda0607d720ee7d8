using UnityEngine;

/// <summary>
/// The bonus draw: one coin reward from the list, at random.
/// </summary>
public class Bonus : MonoBehaviour
{
    public int[] coins = { 100, 200, 300, 500 };

    public int Draw()
    {
        return coins[Random.Range(0, coins.Length)];
    }
}
