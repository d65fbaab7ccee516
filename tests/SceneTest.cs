using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with no preferences, an empty scene and nothing held; the engine is static.
/// </summary>
public abstract class SceneTest
{
    protected const float step = Scenes.step;

    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        Input.held.Clear();
        Input.acceleration = Vector3.zero;
    }

    protected static void Launch()
    {
        Engine.scene.Clear();
        AudioListener.volume = 1;
        Scenes.Menu();
        Scenes.Run(step);
    }

    protected static Transform StartGame()
    {
        Launch();
        Scenes.Game();
        Scenes.Run(step);
        return PlayerController.Instance.player;
    }
}
