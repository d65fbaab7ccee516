using UnityEngine;

/// <summary>
/// Rises toward the hero's last landing spot, never down, and ends the run once the hero falls
/// more than viewBottom below the camera.
/// </summary>
public class CameraController : MonoBehaviour
{
    public static CameraController Instance;
    public Vector2 plPosPC;
    public bool gameOver;
    public GameObject gameOverWindows;
    public float viewBottom = 5f;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        if (gameOver)
        {
            return;
        }
        if (transform.position.y < plPosPC.y)
        {
            transform.position = Vector3.Lerp(transform.position, new Vector3(0, plPosPC.y, -10), 10 * Time.deltaTime);
        }
        if (PlayerController.Instance.player.position.y < transform.position.y - viewBottom)
        {
            gameOver = true;
            recordCheck();
            gameOverWindows.SetActive(true);
        }
    }

    /// <summary>
    /// Keeps the best height reached, in whole units, under "record".
    /// </summary>
    public void recordCheck()
    {
        int height = (int)transform.position.y;
        if (height > PlayerPrefs.GetInt("record"))
        {
            PlayerPrefs.SetInt("record", height);
        }
    }
}
