/*
 * Handles the player touching colored blocks and bullet hits passed on by BulletController. Each
 * removal plays the matching particle effect. It then either scores with a bubble sound or, for a
 * red block the player touched, explodes the player, shakes the camera and ends the round.
 */
using DG.Tweening;
using EazyTools.SoundManager;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public ParticleSystem particlesYellow;
    public ParticleSystem particlesGreen;
    public ParticleSystem particlesBlue;
    public ParticleSystem particlesRed;
    public ParticleSystem particlesPlayer;
    public AudioClip explode;
    public AudioClip plopp;

    private GameplayController gameplayController;
    private AudioController audioController;

    private void Start()
    {
        // The scene needs objects tagged "GPC" and "ACTRL" holding the gameplay and audio
        // controllers.
        gameplayController = GameObject.FindWithTag("GPC").GetComponent<GameplayController>();
        audioController = GameObject.FindWithTag("ACTRL").GetComponent<AudioController>();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        switch (collision.gameObject.tag)
        {
            case "yellow":
                // Direct contact passes destroy = true, which is what makes red deadly; the other
                // colors still just score.
                removeStack(StackColor.YELLOW, true);
                break;
            case "green":
                removeStack(StackColor.GREEN, true);
                break;
            case "blue":
                removeStack(StackColor.BLUE, true);
                break;
            case "red":
                removeStack(StackColor.RED, true);
                break;
            default:
                break;
        }
    }

    public void removeStack(StackColor color, bool destroy = false)
    {
        string sound = "Plopp";
        // Red's effect is also used if the color matches no case.
        ParticleSystem boom = particlesRed;
        switch (color)
        {
            case StackColor.YELLOW:
                boom = particlesYellow;
                break;
            case StackColor.GREEN:
                boom = particlesGreen;
                break;
            case StackColor.BLUE:
                boom = particlesBlue;
                break;
            case StackColor.RED:
                boom = particlesRed;
                break;
            default:
                break;
        }

        boom.Play();
        // Both conditions are needed: red blocks cleared by a bullet arrive with destroy false and
        // only score.
        if (destroy && color == StackColor.RED)
        {
            particlesPlayer.Play();
            sound = "Explode";
            // The player shrinks away in 0.2 seconds, while Gameover waits for the one-second
            // camera shake to finish.
            transform.DOScale(0, 0.2f).OnComplete(() =>
            {
                Destroy(this.gameObject);
            });
            Camera.main.DOShakePosition(1, 0.3f, 15, 90, true).OnComplete(() =>
            {
                gameplayController.Gameover();
            });
        }

        // sound only chooses between the scoring path and the explosion path; no clip is looked up
        // by its text.
        if (sound != "Explode")
        {
            audioController.Bubble();
            gameplayController.IncrementScore();
        }
        else
        {
            audioController.Explode();
        }
    }
}
