/*
 * Removes a block on any collision with it, while trigger contacts do nothing.
 */
using EazyTools.SoundManager;
using UnityEngine;

public class StackController : MonoBehaviour
{
    public AudioClip plopp;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        Destroy(this.gameObject);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
    }
}
