/*
 * Spawns the shop's last selected prefab at this object's pose as soon as it awakens.
 */
using UnityEngine;

public class SpawnPlayer : MonoBehaviour
{    
    void Awake() {
        ShopController.Instance.CheckLast();
        Instantiate(ShopController.Instance.lastSelected, transform.position, transform.rotation);
    }
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
