/*
 * Each frame, collects the scene's `Player` objects while fewer than 30 are known and sorts them
 * by score, highest first. It gives the leader the crown and writes the top five names and scores.
 * It also shows the rank of the user's player (`id` 1) and tints that player's row if it is in the
 * top five.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreRanking : MonoBehaviour
{
    public Text textTop, textName1, textName2, textName3, textName4, textName5, textScore1, textScore2, textScore3, textScore4, textScore5;
    public Text [] textName = new Text [5];
    public Text [] textScore = new Text [5];
    int topUser;
    int score1, score2, score3, score4, score5;
    string name1, name2, name3, name4, name5;
    public Player [] players;

        // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (players.Length < 30)
        {
            players = (Player[])GameObject.FindObjectsOfType(typeof(Player));
        }

        // Negating `CompareTo` sorts in descending order of score.
        System.Array.Sort(players, (x, y) => -x.score.CompareTo(y.score));

        for (int i = 0; i < players.Length-1; i++)
        {
            if (i == 0)
            {
                players[0].corona.SetActive(true);
            }
            else
            {
                players[i].corona.SetActive(false);
            }

            // A tie with the next entry adds one point to the higher-placed player, so scores of
            // 100 and 100 become 101 and 100. This permanently changes `score`.
            if (players[i].score == players[i+1].score)
            {
                players[i].score++;
            }
        }
        // The loop stops one short of the end, so the last player's crown is cleared here.
        players[players.Length - 1].corona.SetActive(false);

        // Needs at least five players and five text entries in each array.
        for (int i = 0; i < 5; i++)
        {
            textScore[i].text = players[i].score.ToString();
            textName[i].text = ((1 + i).ToString() + ". " + players[i].username);
        }

        foreach (Player player in players)
        {
            if (player.id == 1)
            {
                topUser = System.Array.IndexOf(players, player);
            }
        }

        // Ranks are shown 1-based; if no player has `id` 1, the previous frame's rank stays.
        textTop.text = (topUser + 1).ToString() + "º";

        for (int i = 0; i < 5; i++)
        {
            if (players[i].id == 1)
            {
                textScore[i].gameObject.GetComponent<Text>().color = new Color(1, 0.78039216f, 0.6901961f);
                textName[i].gameObject.GetComponent<Text>().color = new Color(1, 0.78039216f, 0.6901961f);
            }
            else
            {
                textScore[i].gameObject.GetComponent<Text>().color = Color.white;
                textName[i].gameObject.GetComponent<Text>().color = Color.white;
            }
        }
    }
}
