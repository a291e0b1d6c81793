/*
 * Runs the main menu: it switches between the main and skins panels and restores the saved
 * username, sound state and coupon skin at start. It saves the name before loading the game scene,
 * and handles the sound toggle, social and store links, coupons and the dark backdrop. Everything
 * persists through PlayerPrefs, such as the Sound key that AudioManager reads to mute every
 * AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using BeautifulTransitions.Scripts.Transitions.Components.GameObject;
using System;
public class Menu : MonoBehaviour
{
    [SerializeField]
    private GameObject menuPrincipal;
    [SerializeField]
    private GameObject menuSkins;
    [SerializeField]
    private Text usernameText;
    [SerializeField]
    private Text inputfieldText;
    [SerializeField]
    private Image fondoNegro;
    [SerializeField]
    private Image soundBoton;

    public Sprite soundOn;
    public Sprite soundOff;

    [SerializeField]
    private GameObject skin12Boton;
    [SerializeField]
    private GameObject skin12Candado;
    [SerializeField]
    private GameObject skin12Panel;
    [SerializeField]
    private Text skin12Nombre;

    [SerializeField]
    private AudioSource couponYes;
    [SerializeField]
    private AudioSource couponNo;
    // Start is called before the first frame update
    void Start()
    {
        menuSkins.SetActive(false);
        menuPrincipal.SetActive(true);

        if (!String.IsNullOrEmpty(PlayerPrefs.GetString("Username")))
        {
            // Writing into the InputField shows the saved name again; an empty saved name leaves
            // the field as it is.
            usernameText.gameObject.GetComponentInParent<InputField>().text = PlayerPrefs.GetString("Username");
        }
        // Skin 12's panel, button and name appear only once its key is 1, which Coupon sets.
        if (PlayerPrefs.GetInt("Skin12") == 1)
        {
            skin12Panel.SetActive(true);
            skin12Boton.SetActive(true);
            skin12Candado.SetActive(false);
            skin12Nombre.text = "Roto2";
        }

        // Sound 0 means sound on and 1 means muted, the value AudioManager checks.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            soundBoton.sprite = soundOn;
        }
        else soundBoton.sprite = soundOff;

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Play()
    {

        // An empty field saves the name Guest; otherwise the text of usernameText is saved.
        if (String.IsNullOrEmpty(usernameText.gameObject.GetComponentInParent<InputField>().text))
        {
            PlayerPrefs.SetString("Username", "Guest");
        }
        else { PlayerPrefs.SetString("Username", usernameText.text); }

        

        // The name is saved before the load, so it is already stored when the next scene starts.
        SceneManager.LoadScene("PartidaOffline");
    }

    public void MenuPrincipal()
    {
        menuPrincipal.SetActive(true);
        menuSkins.SetActive(false);
    }

    public void MenuSkins()
    {
        menuPrincipal.SetActive(false);
        menuSkins.SetActive(true);
    }

    /// <summary>
    /// Flips the Sound key between 0 and 1 and swaps the button sprite to match; the change takes
    /// effect the next time AudioManager runs Update.
    /// </summary>
    public void Sound()
    {
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            PlayerPrefs.SetInt("Sound", 1);
            soundBoton.sprite = soundOff;
        }
        else
        {
            PlayerPrefs.SetInt("Sound", 0);
            soundBoton.sprite = soundOn;
        }
    }

    public void PrivacyPolicy()
    {
        Application.OpenURL("https://www.freeprivacypolicy.com/privacy/view/00000000000000000000000000000000");
    }

    public void Rate()
    {
        // The Rate flag is set before opening the store page, which stops Rate from showing its
        // panel again.
        PlayerPrefs.SetInt("Rate", 1);
        Application.OpenURL("market://details?id=com.exampledev.pincho");

    }

    public void Twitter()
    {
        Application.OpenURL("https://twitter.com/exampledev");        
    }

    public void Instagram()
    {
        Application.OpenURL("https://instagram.com/exampledev");
    }

    public void YouTube()
    {
        Application.OpenURL("https://www.youtube.com/channel/UCexampledevchannel00000");
    }

    public void Coupon()
    {
        // The entered text is compared case-sensitively against fixed codes.
        switch(inputfieldText.gameObject.GetComponentInParent<InputField>().text)
        {
            // Unlocks skin 12 and reveals it at once, since Start checks it only on load.
            case "FC288":
                couponYes.Play();
                PlayerPrefs.SetInt("Skin12", 1);
                skin12Panel.gameObject.SetActive(true);
                skin12Boton.gameObject.SetActive(true);
                skin12Candado.gameObject.SetActive(false);
                skin12Nombre.text = "Roto2";
                break;
            // Unlocks skins 5 to 11 and 13 to 22 without a sound; skin 12 stays locked, and
            // SkinCollection's Update shows the change.
            case "2808":
                PlayerPrefs.SetInt("Skin" + 5, 1);
                PlayerPrefs.SetInt("Skin" + 6, 1);
                PlayerPrefs.SetInt("Skin" + 7, 1);
                PlayerPrefs.SetInt("Skin" + 8, 1);
                PlayerPrefs.SetInt("Skin" + 9, 1);
                PlayerPrefs.SetInt("Skin" + 10, 1);
                PlayerPrefs.SetInt("Skin" + 11, 1);
                PlayerPrefs.SetInt("Skin" + 13, 1);
                PlayerPrefs.SetInt("Skin" + 14, 1);
                PlayerPrefs.SetInt("Skin" + 15, 1);
                PlayerPrefs.SetInt("Skin" + 16, 1);
                PlayerPrefs.SetInt("Skin" + 17, 1);
                PlayerPrefs.SetInt("Skin" + 18, 1);
                PlayerPrefs.SetInt("Skin" + 19, 1);
                PlayerPrefs.SetInt("Skin" + 20, 1);
                PlayerPrefs.SetInt("Skin" + 21, 1);
                PlayerPrefs.SetInt("Skin" + 22, 1);
                break;
            default:
                couponNo.Play();
                break;
        }
    }

    public void FondoNegroOn()
    {
        // While on, the dark backdrop catches clicks, so controls behind an open panel cannot be
        // pressed.
        fondoNegro.raycastTarget = true;
    }

    public void FondoNegroOff()
    {
        fondoNegro.raycastTarget = false;
    }
}
