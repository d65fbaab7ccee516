using UnityEngine;

/// <summary>
/// Holds the x columns that a platform can be moved to.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController Instance;
    public float[] mass;

    void Awake()
    {
        Instance = this;
    }
}
