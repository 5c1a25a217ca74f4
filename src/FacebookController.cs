/*
 * Initializes the Facebook SDK and logs an app activation once it is ready. It pauses game time
 * while the SDK hides Unity. It shares a fixed link with a title, description and image, then logs
 * the result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

public class FacebookController : MonoBehaviour
{
    private string GOOGLE_PLAYSTORE_LINK = "https://play.google.com/store/apps/details?id=com.example.stacksmash";
    private string GOOGLE_PLAYSTORE_IMAGE_LINK = "http://studio.example/logo.jpg";
    private string GOOGLE_PLAYSTORE_TITLE = "Stack Smash";
    private string GOOGLE_PLAYSTORE_DESCRIPTION = "Stack Smash - A Super Fun Puzzler";

    private void Awake()
    {
        // A later Awake, with the SDK already initialized, only records the activation event.
        if (!FB.IsInitialized)
        {
            // Initialize the Facebook SDK
            FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            // Already initialized, signal an app activation App Event
            FB.ActivateApp();
        }
    }

    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            // Signal an app activation App Event
            FB.ActivateApp();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    /// <summary>
    /// Setting Time.timeScale to 0 pauses time-scaled gameplay while the SDK's interface covers the
    /// game, and 1 restores normal speed.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    void ShareCallback(IShareResult result)
    {
        // Cancellation and errors share one branch, so a cancelled share also logs an error line,
        // possibly with an empty message.
        if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("ShareLink Error: " + result.Error);
        }
        else if (!String.IsNullOrEmpty(result.PostId))
        {
            // Print post identifier of the shared content
            Debug.Log(result.PostId);
        }
        else
        {
            // Share succeeded without postID
            Debug.Log("ShareLink success!");
        }
    }

    /// <summary>
    /// Shares the same fixed link as ShareGame, without any score value.
    /// </summary>
    public void ShareScore()
    {
        ShareGame();
    }

    public void ShareGame()
    {
        // Each Uri constructor throws if its string is not a valid absolute URI.
        FB.ShareLink(
            new Uri(GOOGLE_PLAYSTORE_LINK),
            GOOGLE_PLAYSTORE_TITLE,
            GOOGLE_PLAYSTORE_DESCRIPTION,
            new Uri(GOOGLE_PLAYSTORE_IMAGE_LINK),
            callback: ShareCallback);
    }
}
