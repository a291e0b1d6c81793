/*
 * Keeps one skin card in the skins menu in step with PlayerPrefs: the key Skin plus numSkin
 * decides locked or unlocked, and skinPlayer decides which card shows the tick. Update rewrites
 * the card every frame, so unlocks made elsewhere, such as by a coupon or a purchase, appear
 * without extra calls. Buy unlocks skins 5 to 7 after opening a social page and gates 8 to 11
 * behind a rewarded video. TryAd stores a skin in TrySkin and loads the game scene after a
 * finished ad.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class SkinCollection : MonoBehaviour
{
    public int numSkin;
    public GameObject candado;
    public GameObject useBoton;
    public GameObject adBoton;
    public GameObject logroTexto;
    public GameObject tick;
    public AudioSource skinUnlockedSound;
    public string gameid = "ANDROID_GAME_ID";

    // Start is called before the first frame update
    void Start()
    {
        // Every card's Start clears any pending trial and marks skins 0 to 4 as unlocked, so the
        // free skins are never locked, even on a first run.
        PlayerPrefs.SetInt("TrySkin", 0);
        PlayerPrefs.SetInt("Skin0", 1);
        PlayerPrefs.SetInt("Skin1", 1);
        PlayerPrefs.SetInt("Skin2", 1);
        PlayerPrefs.SetInt("Skin3", 1);
        PlayerPrefs.SetInt("Skin4", 1);

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            gameid = "IOS_GAME_ID";
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            gameid = "ANDROID_GAME_ID";
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetInt("Skin" + numSkin) == 1)
        {
            candado.SetActive(false);
            adBoton.SetActive(false);
            logroTexto.SetActive(false);
            useBoton.SetActive(true);
        }
        else
        {
            candado.SetActive(true);
            adBoton.SetActive(true);
            logroTexto.SetActive(true);
            useBoton.SetActive(false);
        }

        // Only the card whose numSkin matches the saved selection shows the tick; an unset key
        // reads 0, so skin 0 is ticked by default.
        if(PlayerPrefs.GetInt("skinPlayer") == numSkin)
        {
            tick.SetActive(true);
        }
        else tick.SetActive(false);
    }

    public void Use()
    {
        // Use does not check the lock; the card relies on hiding useBoton while the skin is
        // locked.
        PlayerPrefs.SetInt("skinPlayer", numSkin);
    }

    public void Buy()
    {
        // Any numSkin outside 5 to 11 makes Buy do nothing.
        switch (numSkin)
        {
            case 5:
                Application.OpenURL("https://twitter.com/exampledev");
                PlayerPrefs.SetInt("Skin5", 1);
                adBoton.SetActive(false);
                logroTexto.SetActive(false);
                candado.SetActive(false);
                useBoton.SetActive(true);
                break;
            case 6:
                Application.OpenURL("https://instagram.com/exampledev");
                PlayerPrefs.SetInt("Skin6", 1);
                adBoton.SetActive(false);
                logroTexto.SetActive(false);
                candado.SetActive(false);
                useBoton.SetActive(true);
                break;
            case 7:
                Application.OpenURL("https://www.youtube.com/channel/UCexampledevchannel00000?sub_confirmation=1");
                PlayerPrefs.SetInt("Skin7", 1);
                adBoton.SetActive(false);
                logroTexto.SetActive(false);
                candado.SetActive(false);
                useBoton.SetActive(true);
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
            Advertisement.Show("rewardedVideo", new ShowOptions()
            {
                resultCallback = HandleAdResult
            });
        }
    }


    // Implement a function for acting on ad watching result.
    void HandleAdResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            skinUnlockedSound.Play();
            // The key is what keeps the unlock; Update would redo the UI changes below on the next
            // frame anyway.
            PlayerPrefs.SetInt("Skin" + numSkin, 1);
            candado.SetActive(false);
            adBoton.SetActive(false);
            logroTexto.SetActive(false);
            useBoton.SetActive(true);
        }
    }

    public void TryAd()
    {
        // Check if UnityAds ready before calling Show method:
        if (Advertisement.IsReady())
        {
            Advertisement.Show("rewardedVideo", new ShowOptions()
            {
                resultCallback = HandleAdResultTry
            });
        }
    }

    // Implement a function for acting on ad watching result.
    void HandleAdResultTry(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            // Start resets TrySkin to 0 the next time this menu loads.
            PlayerPrefs.SetInt("TrySkin", numSkin);
            SceneManager.LoadScene("PartidaOffline");
        }
    }
}
