/*
 * Runs the main menu. On first launch it writes default preferences, then starts the menu music.
 * It slides the settings and tutorial panels in and out, and saves the music and sfx toggles to
 * SecurePlayerPrefs.
 */
using DG.Tweening;
using EazyTools.SoundManager;
using SecPlayerPrefs;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
    public Transform settingsPanel;
    public Transform tutorialPanel;
    public Toggle music;
    public Toggle sfx;

    private Vector3 panelPosition;
    private AudioController audioController;

    void Start()
    {
        // The "initialized" key marks that defaults were written, so later launches keep the saved
        // highscore and audio choices.
        if (!SecurePlayerPrefs.HasKey("initialized"))
        {
            SecurePlayerPrefs.SetBool("initialized", true);
            SecurePlayerPrefs.SetInt("highscore", 0);
            SecurePlayerPrefs.SetBool("music", true);
            SecurePlayerPrefs.SetBool("sfx", true);
        }

        // The scene needs an object tagged "ACTRL" with an AudioController, and the toggle
        // handlers use this cached reference.
        audioController = GameObject.FindWithTag("ACTRL").GetComponent<AudioController>();
        audioController.Music();
        // The settings panel's starting position is also where CloseTutorial sends the tutorial
        // panel.
        panelPosition = settingsPanel.position;
    }

    public void CloseSettings()
    {
        settingsPanel.DOMove(panelPosition, 0.2f);
    }

    public void CloseTutorial()
    {
        tutorialPanel.DOMove(panelPosition, 0.2f);
    }

    public void LoadPlayScene()
    {
        SceneManager.LoadScene("Play");
    }

    public void Settings()
    {
        // The toggles are set from storage before the panel slides to the origin.
        music.isOn = SecurePlayerPrefs.GetBool("music");
        sfx.isOn = SecurePlayerPrefs.GetBool("sfx");

        settingsPanel.DOMove(Vector3.zero, 0.2f);
    }

    public void Tutorial()
    {
        tutorialPanel.DOMove(Vector3.zero, 0.2f);
    }

    public void ToggleSound(Toggle change)
    {
        Debug.Log("TOGGLE");
        if (!change.isOn)
        {
            // Music is stopped and resumed, not restarted, reusing the id stored by
            // AudioController.Music.
            audioController.StopMusic();
        }
        else
        {
            audioController.ResumeMusic();
        }
        SecurePlayerPrefs.SetBool("music", change.isOn);
    }

    public void ToggleSfx(Toggle change)
    {
        SecurePlayerPrefs.SetBool("sfx", change.isOn);
    }
}
