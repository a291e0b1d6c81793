using UnityEngine;
using UnityEngine.UI;

public class Stats : MonoBehaviour
{
    public Text totalGames, totalKills, totalScore, topKills, topScore;

    // Start is called before the first frame update
    void Start()
    {
        totalGames.text = PlayerPrefs.GetInt("totalGames").ToString();
        totalKills.text = PlayerPrefs.GetInt("totalKills").ToString();
        totalScore.text = PlayerPrefs.GetInt("totalScore").ToString();
        topKills.text = PlayerPrefs.GetInt("topKills").ToString();
        topScore.text = PlayerPrefs.GetInt("topScore").ToString();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
