/*
 * Sets a static instance on wake. On start it attaches the ad manager and then the
 * push-notification component to the same game object.
 */
using UnityEngine;

public class API : MonoBehaviour {

    public static API api;
    
	void Awake () {
	    api = this;
        
	}
	
    void Start()
    {
        QuangCao();
    }
    /// <summary>
    /// Each call adds new components, so calling this again leaves duplicate ad and notification
    /// components on the object.
    /// </summary>
    public void QuangCao() // Load Quẳng cáo
    {
        Ad_Ads();
        PubNotification();
    }
    public void PubNotification() // Push notify
    {

        gameObject.AddComponent<PubNotification>();
    }

    public void Ad_Ads()
    {
        gameObject.AddComponent<ManagerAds>();
    }

}
