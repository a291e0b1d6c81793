/*
 * Decides at menu start whether to slide in the rating panel, and does so only while the Rate key
 * is still 0. There is a one-in-ten chance once totalGames exceeds 12, and the panel always shows
 * at exactly 8 games, or at 15 games when NewTop is set.
 */
using System.Collections;
using UnityEngine;
using BeautifulTransitions.Scripts.Transitions.Components.GameObject;

public class Rate : MonoBehaviour
{
    public GameObject ratePanel;
    public GameObject fondoNegro;

    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.GetInt("Rate") == 0 && PlayerPrefs.GetInt("totalGames") > 12)
        {
            int random = UnityEngine.Random.Range(0, 10);
            if(random == 0)
            {
                StartCoroutine("PanelRate");
            }
            
        }

        if (PlayerPrefs.GetInt("Rate") == 0 && PlayerPrefs.GetInt("NewTop") == 1 && PlayerPrefs.GetInt("totalGames") == 15)
        {
            StartCoroutine("PanelRate");
            PlayerPrefs.SetInt("NewTop", 0);
            
        }

        if (PlayerPrefs.GetInt("Rate") == 0 && PlayerPrefs.GetInt("totalGames") == 8)
        {
            StartCoroutine("PanelRate");
            PlayerPrefs.SetInt("NewTop", 0);

        }

    }

        // Update is called once per frame
        void Update()
    {
        
    }

    /// <summary>
    /// Waits half a second, then calls FondoNegroOn on a Menu that must sit on the same GameObject,
    /// and plays the panel and backdrop transitions.
    /// </summary>
    IEnumerator PanelRate()
    {
        yield return new WaitForSeconds(0.5f);
        GetComponent<Menu>().FondoNegroOn();
        ratePanel.GetComponent<TransitionMoveTraget>().TransitionIn();
        fondoNegro.GetComponent<BeautifulTransitions.Scripts.Transitions.Components.GameObject.TransitionFade>().TransitionIn();
    }
}
