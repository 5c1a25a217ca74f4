/*
 * Runs a play round. Each tap fires a bullet from the shot point. The block stack is topped up
 * from below whenever it holds fewer than ten blocks, and the score text goes up by one per scored
 * block. Gameover stops input, stores the highscore, moves in the panel and then shows an
 * interstitial.
 */
using System.Collections.Generic;
using DG.Tweening;
using Lean.Touch;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameplayController : MonoBehaviour
{
    public Transform bullet;
    public Transform stackCollection;
    public List<Transform> prefabsLevel1;
    public AudioClip music;
    public Transform retryButton;
    public Transform gameoverPanel;
    public Text currentScore;
    public Text roundScore;
    public Text highscore;
    public AdsController adsController;

    /// <summary>
    /// lastPosition and lastOrder set where a new block spawns and its sorting order; stackHeight
    /// is the vertical step between blocks.
    /// </summary>
    private float lastPosition = -2.205f;
    private int lastOrder = 9990;
    private float stackHeight = 0.245f;

    private void Start()
    {
        StartAnimation();
    }

    private void StartAnimation()
    {
        retryButton.DOScale(0.9f, 0.8f).SetLoops(-1, LoopType.Yoyo);
    }

    private void StopAnimation()
    {
        DOTween.Kill(retryButton);
    }

    private void Update()
    {
        // Each frame adds at most one block, so after several are removed the stack refills over
        // several frames.
        if (stackCollection.childCount < 10)
        {
            rebuildStack();
        }
    }

    private void OnEnable()
    {
        // The subscription is removed in Gameover.
        LeanTouch.OnFingerTap += OnFingerTap;
    }

    private void OnFingerTap(LeanFinger finger)
    {
        Transform newBullet = Instantiate(bullet, GameObject.FindWithTag("Shotpoint").transform.position, Quaternion.identity);
        // The bullet tweens to y = 0 in 0.2 seconds, and its trigger collider handles any hits.
        newBullet.DOMoveY(0, .2f);
    }

    public void rebuildStack()
    {
        // The collection is lifted by one stackHeight instantly, with a duration of 0. The new
        // block goes at a fixed world y of lastPosition - stackHeight, which is -2.45 with the
        // defaults.
        stackCollection.DOMoveY(stackCollection.position.y + stackHeight, 0);

        Vector3 position = new Vector3(0, lastPosition);
        position.y = lastPosition - stackHeight;

        // Random.Range with ints excludes the maximum, so indices 0 to 3 choose among the first
        // four prefabs.
        int random = Random.Range(0, 4);
        Transform newStack = Instantiate(prefabsLevel1[random], position, Quaternion.identity);
        newStack.transform.parent = stackCollection;
        // lastOrder is decremented before it is assigned, so blocks get 9989, 9988 and so on, and
        // each newer block draws behind the older ones.
        newStack.gameObject.GetComponent<SpriteRenderer>().sortingOrder = lastOrder -= 1;
    }

    public void MainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void Retry()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void Gameover()
    {
        LeanTouch.OnFingerTap -= OnFingerTap;
        stackCollection.gameObject.SetActive(false);
        roundScore.text = currentScore.text;
        currentScore.gameObject.SetActive(false);

        SetHighscore();

        // A zero-duration move snaps the panel to the origin, and OnComplete then shows the
        // interstitial.
        gameoverPanel.DOMove(Vector3.zero, 0).OnComplete(() =>
        {
            adsController.ShowGameoverInterstitial();
        });
    }

    public void IncrementScore()
    {
        // The score is kept only in the Text; int.Parse throws if the text is not an integer.
        int score = int.Parse(currentScore.text);
        score++;
        currentScore.text = score.ToString();
    }

    private void SetHighscore()
    {
        int score = int.Parse(currentScore.text);

        // The stored highscore is replaced only when the round beats it, and the label always
        // shows the stored value.
        if (score > SecPlayerPrefs.SecurePlayerPrefs.GetInt("highscore"))
        {
            SecPlayerPrefs.SecurePlayerPrefs.SetInt("highscore", score);
        }

        highscore.text = SecPlayerPrefs.SecurePlayerPrefs.GetInt("highscore").ToString();
    }
}
