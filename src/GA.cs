/*
 * Keeps a static handle to a Google Analytics tracker and logs the home screen name once at start.
 */
using UnityEngine;

public class GA : MonoBehaviour 
{

    public static GA Ins;
    public GoogleAnalyticsV4 Ga;

    // Use this for initialization
    void Awake()
    {
        Ins = this;
    }

	void Start () 
	{
        LogScreen("ban may  bay home");
	}

    /// <summary>
    /// Ga must be set before any call.
    /// </summary>
    public void LogScreen(string screen)
    {
        Ga.LogScreen(screen);
    }
}
