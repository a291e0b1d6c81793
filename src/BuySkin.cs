/*
 * Locks or unlocks one skin button, chosen by numBoton, through the PlayerPrefs key Skin plus that
 * number, where 1 means unlocked. Update hides the button and its lock and shows useBoton as soon
 * as the key is 1, whichever path set it. Buy unlocks skins 5 to 7 at once after opening a social
 * page, and sends 8 to 11 through a rewarded video whose callback unlocks only on a finished view.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;


public class BuySkin : MonoBehaviour
{
  [SerializeField]
  private int numBoton;
  [SerializeField]
  private GameObject candado;
  [SerializeField]
  private GameObject useBoton;
  [SerializeField]
  private AudioSource skinUnlockedSound;

    public string gameid = "ANDROID_GAME_ID";

    // Start is called before the first frame update
    void Start()
    {

        // Other platforms keep the serialized value.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            gameid = "IOS_GAME_ID";
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            gameid = "ANDROID_GAME_ID";
        }

    }

    void Update()
    {
        if (PlayerPrefs.GetInt("Skin" + numBoton) == 1)
        {
            candado.SetActive(false);
            useBoton.SetActive(true);
            this.gameObject.SetActive(false);
        }
    }

    public void Buy()
    {
        switch (numBoton)
        {
            // Skins 5 to 7 unlock without any check that the page was visited; any numBoton
            // outside 5 to 11 makes Buy do nothing.
            case 5:
                Application.OpenURL("https://twitter.com/exampledev");
                PlayerPrefs.SetInt("Skin5", 1);
                this.gameObject.SetActive(false);
                candado.SetActive(false);
                break;

            case 6:
                Application.OpenURL("https://instagram.com/exampledev");
                PlayerPrefs.SetInt("Skin6", 1);
                this.gameObject.SetActive(false);
                candado.SetActive(false);
                break;

            case 7:
                Application.OpenURL("https://www.youtube.com/channel/UCexampledevchannel00000?sub_confirmation=1");
                PlayerPrefs.SetInt("Skin7", 1);
                this.gameObject.SetActive(false);
                candado.SetActive(false);
                break;

            case 8:
            case 9:
            case 10:
            case 11:
                ShowAd();
                break;
        }
    }



    public void ShowAd()
    {
        // Check if UnityAds ready before calling Show method:
        if (Advertisement.IsReady())
        {
            // If no ad is ready, nothing is shown and the skin stays locked.
            Advertisement.Show("rewardedVideo", new ShowOptions()
            {
                resultCallback = HandleAdResult
            });
        }
    }

    // Implement a function for acting on ad watching result.
    void HandleAdResult(ShowResult result)
    {
        // Skipped or failed views leave the lock in place.
        if (result == ShowResult.Finished)
        {
            skinUnlockedSound.Play();
            PlayerPrefs.SetInt("Skin" + numBoton, 1);
            candado.SetActive(false);
            this.gameObject.SetActive(false);

        }
        
    }
}
