/*
 * Records the instance that last woke in the static Instance field.
 */
using UnityEngine;

public class ObjectsController : MonoBehaviour
{
    public static ObjectsController Instance;

    void Awake()
    {
        Instance = this;
    }
}
