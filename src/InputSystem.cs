using UnityEngine;

/// <summary>
/// The touch controls: child 0 gravity, 1 arrows, 2 wheel.
/// </summary>
public class InputSystem : MonoBehaviour
{
    public static InputSystem inputSystem;

    void Awake()
    {
        inputSystem = this;
    }

    /// <summary>
    /// Activates only child i.
    /// </summary>
    public void SwitchController(int i)
    {
        for (int j = 0; j < transform.childCount; j++)
        {
            transform.GetChild(j).gameObject.SetActive(j == i);
        }
    }
}
