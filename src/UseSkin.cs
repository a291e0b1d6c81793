/*
 * Drives one button in the skin menu. `Use` saves `numBoton` as the chosen skin, which `Player`
 * applies when the game scene starts. Each frame the tick shows only on the chosen button. Button
 * 12 is hidden until the "Skin12" flag is 1, and then its coming-soon text is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class UseSkin : MonoBehaviour
{
    [SerializeField] private int numBoton;
    [SerializeField] private GameObject comingSoonText, tick;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Hiding the parent disables this object too, so `Update` stops running until the parent
        // is shown again.
        if(numBoton == 12 && PlayerPrefs.GetInt("Skin12") == 0)
        {
            transform.parent.gameObject.SetActive(false);
        }
        if (numBoton == 12 && PlayerPrefs.GetInt("Skin12") == 1)
        {
            comingSoonText.SetActive(false);
        }

        if (PlayerPrefs.GetInt("skinPlayer") == numBoton)
        {
            tick.SetActive(true);
        }
        else
        {
            tick.SetActive(false);
        }
    }

    public void Use()
    {
        // Saved at once; the choice takes effect on the next game scene load, since `Player` reads
        // it only in `Start`.
        PlayerPrefs.SetInt("skinPlayer", numBoton);
    }
}
