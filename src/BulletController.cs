/*
 * Handles a bullet's trigger contact. The bullet is always removed. If it hit a non-player object
 * while a player still exists, that object is destroyed and its color tag is passed to the
 * player's removeStack.
 */
using UnityEngine;

public class BulletController : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Destroy(this.gameObject);
        // The FindWithTag check keeps the player lookup below from running after the player has
        // been destroyed.
        if (collision.gameObject.tag != "Player" && GameObject.FindWithTag("Player") != null)
        {
            Destroy(collision.gameObject);

            PlayerController pc = GameObject.FindWithTag("Player").GetComponent<PlayerController>();

            switch (collision.gameObject.tag)
            {
                case "yellow":
                    // destroy is left at its default of false, so every color hit by a bullet
                    // scores, red included.
                    pc.removeStack(StackColor.YELLOW);
                    break;
                case "green":
                    pc.removeStack(StackColor.GREEN);
                    break;
                case "blue":
                    pc.removeStack(StackColor.BLUE);
                    break;
                case "red":
                    pc.removeStack(StackColor.RED);
                    break;
                default:
                    break;
            }
        }
    }
}
