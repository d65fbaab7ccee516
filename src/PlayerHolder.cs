/*
 * Publishes the latest awakened instance as Instance and plays this GameObject's AudioSource on
 * request.
 */
using UnityEngine;

public class PlayerHolder : MonoBehaviour
{    
    public static PlayerHolder Instance;
    public Sprite idle;
    public Sprite fire;
    public GameObject trail;
    public GameObject owl;
    public BoxCollider2D trigger;
    public int jumpsCount;
    AudioSource source;
    

    void Awake () {
        Instance = this;
    }

    void Start() {
        // Cached in Start, so JumpPlay needs Start to have run.
        source = GetComponent<AudioSource>();
        
    }

    public void JumpPlay() {
        source.Play();
    }
}
