/*
 * Unlocks achievement skins when the scene starts by setting the "Skin13" to "Skin22" preference
 * flags to 1 from the lifetime stats saved by `Death.Quit`. Each threshold is checked on its own,
 * so a high enough value also unlocks every lower tier on the same stat. Flags are only ever set
 * here, never cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinLogros : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Missing stats read as 0, so on a fresh install nothing unlocks.
        if(PlayerPrefs.GetInt("totalScore") >= 10000)
        {
            PlayerPrefs.SetInt("Skin13", 1);
        }
        if(PlayerPrefs.GetInt("totalScore") >= 25000)
        {
            PlayerPrefs.SetInt("Skin14", 1);
        }
        if (PlayerPrefs.GetInt("totalScore") >= 50000)
        {
            PlayerPrefs.SetInt("Skin15", 1);
        }
        // Uses the best kills in one game, not the lifetime total, which is checked further down.
        if (PlayerPrefs.GetInt("topKills") >= 10)
        {
            PlayerPrefs.SetInt("Skin16", 1);
        }
        if (PlayerPrefs.GetInt("topKills") >= 20)
        {
            PlayerPrefs.SetInt("Skin17", 1);
        }
        if (PlayerPrefs.GetInt("topKills") >= 30)
        {
            PlayerPrefs.SetInt("Skin18", 1);
        }
        if (PlayerPrefs.GetInt("topScore") >= 1000)
        {
            PlayerPrefs.SetInt("Skin19", 1);
        }
        if (PlayerPrefs.GetInt("topScore") >= 2000)
        {
            PlayerPrefs.SetInt("Skin20", 1);
        }
        if (PlayerPrefs.GetInt("totalKills") >= 300)
        {
            PlayerPrefs.SetInt("Skin21", 1);
        }
        if (PlayerPrefs.GetInt("totalKills") >= 500)
        {
            PlayerPrefs.SetInt("Skin22", 1);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
