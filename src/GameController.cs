using UnityEngine;

/// <summary>
/// Holds the x columns that a platform can be moved to.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController Instat;
    public float[] mass;

    void Awake()
    {
        Instat = this;
    }
}
