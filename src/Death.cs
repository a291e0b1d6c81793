/*
 * Handles a player being hit by an "Arrow"-tagged collider. On a hit it marks the player dead,
 * spawns smoke, plays a sound and hides the object. On the first death it shows an extra-life
 * panel; after that it shows a restart panel. `NewLife` grants the extra life at once if the
 * "RemoveAds" preference is 1; otherwise the life comes through a rewarded ad whose finished
 * result calls the same steps. Either way, the player respawns away from the death spot with two
 * seconds of invincibility. `Quit` adds the run's kills and score to the totals and bests kept in
 * `PlayerPrefs`, which `SkinLogros` reads. The object named "player" gets extra handling at start
 * and on respawn.
 */
using BeautifulTransitions.Scripts.Transitions.Components.GameObject;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Death : MonoBehaviour
{
    /// <summary>
    /// Read by `Attack` and `PlayerMovement` to stop anchoring the weapon and moving while dead.
    /// </summary>
    public bool isDead;
    [SerializeField] GameObject humoParticle;
    /// <summary>
    /// Set on death so `CoordX` and `CoordY` can keep the respawn point away from it.
    /// </summary>
    Vector3 deathPos;
    float coordX, coordY;
    [SerializeField] private GameObject extraLifePanel;
    [SerializeField] private GameObject restartPanel, fondoNegro;
    public Text killText, scoreText, newLifeText, killText2, scoreText2;
    /// <summary>
    /// Starts at 1, so the first death offers an extra life; `NewLife` drops it to 0, and the next
    /// death goes to the restart panel.
    /// </summary>
    public int lifes = 1;
    public string gameid = "IOS_GAME_ID";
    [SerializeField] private AudioSource soundDeath;

    // Start is called before the first frame update
    void Start()
    {
        // Replaces any serialized value with the scene object found by exact name.
        fondoNegro = GameObject.Find("Fondo Negro");

        // Clears the full-screen input blocker for the user's player only.
        if (this.gameObject.name == "player")
        {
            FondoNegroOff();
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            gameid = "ANDROID_GAME_ID";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            gameid = "IOS_GAME_ID";
        }

        if (this.gameObject.name == "player")
        {
            // Only the object named "player" starts with spawn invincibility.
            StartCoroutine("Invincible");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Arrow")
        {
            isDead = true;

            deathPos = transform.position;
            Instantiate(humoParticle, new Vector3(transform.position.x, transform.position.y, -5f), Quaternion.identity);
            soundDeath.Play();

            if (lifes == 1)
            {
                ExtraLife();
            }
            else
            {
                // Clears any trial skin so it lasts only for this run.
                PlayerPrefs.SetInt("TrySkin", 0);
                RestartPanel();
            }

            // Hidden last, after the panel texts have read this object's `Player` component.
            this.gameObject.SetActive(false);
        }
    }

    private void ExtraLife()
    {
        FondoNegroOn();
        extraLifePanel.GetComponent<TransitionMoveTraget>().TransitionIn();
        fondoNegro.GetComponent<BeautifulTransitions.Scripts.Transitions.Components.GameObject.TransitionFade>().TransitionIn();

        // With ads removed, `NewLife` skips the ad, so the button text changes to say so.
        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            newLifeText.text = "Yes!";
        }
        killText.text = "Kills: " + gameObject.GetComponent<Player>().kills.ToString();
        scoreText.text = "Score: " + gameObject.GetComponent<Player>().score.ToString();
    }

    private void RestartPanel()
    {
        FondoNegroOn();
        restartPanel.GetComponent<TransitionMoveTraget>().TransitionIn();
        fondoNegro.GetComponent<BeautifulTransitions.Scripts.Transitions.Components.GameObject.TransitionFade>().TransitionIn();

        killText2.text = "Kills: " + gameObject.GetComponent<Player>().kills.ToString();
        scoreText2.text = "Score: " + gameObject.GetComponent<Player>().score.ToString();
    }

    private void Respawn()
    {
        // Reactivated first, because a coroutine cannot be started on an inactive object and
        // `Invincible` is started below.
        this.gameObject.SetActive(true);

        FondoNegroOff();
        isDead = false;

        CoordX();
        CoordY();

        transform.position = new Vector3(coordX, coordY, 0);

        // Expects child 0 to carry `Attack`; moving the weapon straight to its anchor keeps it
        // from appearing at the death spot.
        this.gameObject.transform.GetChild(0).gameObject.transform.position = this.gameObject.transform.GetChild(0).gameObject.GetComponent<Attack>().arrowPos.transform.position;

        StartCoroutine("Invincible");

        if (this.gameObject.name != "player")
        {
            // `Random.Range(0, 2)` gives 0 or 1, so other players lose their score on about half
            // of their respawns.
            int r = Random.Range(0, 2);

            switch (r)
            {
                case 0:
                    gameObject.GetComponent<Player>().score = 0; break;
            }
        }
    }

    private void CoordX()
    {
        // Redraws recursively while within 8 units of the death x; for example, a death at x = 5
        // rejects values between -3 and 13. Together with `CoordY`, this puts the respawn at least
        // 8 units from the death spot on each axis.
        coordX = Random.Range(-30f, 30f);

        if ((coordX > deathPos.x - 8f) && (coordX < deathPos.x + 8f))
        {
            CoordX();
        }
    }

    private void CoordY()
    {
        coordY = Random.Range(-30f, 30f);

        if ((coordY > deathPos.y - 8f) && (coordY < deathPos.y + 8f))
        {
            CoordY();
        }
    }

    public void NewLife()
    {
        if(PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            extraLifePanel.GetComponent<BeautifulTransitions.Scripts.Transitions.Components.GameObject.TransitionMoveTraget>().TransitionOut();
            fondoNegro.GetComponent<BeautifulTransitions.Scripts.Transitions.Components.GameObject.TransitionFade>().TransitionOut();
            Respawn();
            // Decremented after respawning, so the next death sees `lifes` as 0 and shows the
            // restart panel.
            lifes--;
        }
        else
        {
            ShowAd();
        }
    }

    public void Quit()
    {
        // `PlayerPrefs.GetInt` returns 0 for a missing key, so the first game starts every total
        // from zero.
        PlayerPrefs.SetInt("totalGames", PlayerPrefs.GetInt("totalGames") + 1);
        PlayerPrefs.SetInt("totalKills", PlayerPrefs.GetInt("totalKills") + GetComponent<Player>().kills);
        PlayerPrefs.SetInt("totalScore", PlayerPrefs.GetInt("totalScore") + GetComponent<Player>().score);
        if (GetComponent<Player>().kills > PlayerPrefs.GetInt("topKills"))
        {
            // Set when either best is beaten and never cleared here, so it stays 1 until other
            // code resets it.
            PlayerPrefs.SetInt("NewTop", 1);
            PlayerPrefs.SetInt("topKills", GetComponent<Player>().kills);
        }
        if (GetComponent<Player>().score > PlayerPrefs.GetInt("topScore"))
        {
            PlayerPrefs.SetInt("NewTop", 1);
            PlayerPrefs.SetInt("topScore", GetComponent<Player>().score);
        }
    }

    public void RestartScene()
    {
        Quit();

        SceneManager.LoadScene("PartidaOffline");
    }

    public void ShowAd()
    {
        // If no ad is ready, nothing happens and the extra-life panel stays open.
        if (Advertisement.IsReady())
        {
            Advertisement.Show("rewardedVideo", new ShowOptions()
            {
                resultCallback = HandleAdResult
            });
        }
    }

    private void HandleAdResult(ShowResult result)
    {
        // Only a finished ad grants the life; a skipped or failed one leaves the panel up.
        if (result == ShowResult.Finished)
        {
            extraLifePanel.GetComponent<BeautifulTransitions.Scripts.Transitions.Components.GameObject.TransitionMoveTraget>().TransitionOut();
            fondoNegro.GetComponent<BeautifulTransitions.Scripts.Transitions.Components.GameObject.TransitionFade>().TransitionOut();
            Respawn();
            lifes--;
        }
    }

    /// <summary>
    /// For two seconds it makes the body and weapon half transparent and disables both colliders,
    /// so arrows pass through and the weapon cannot hit anyone. Then it restores full opacity and
    /// both colliders.
    /// </summary>
    private IEnumerator Invincible()
    {
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
        gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
        gameObject.GetComponent<CircleCollider2D>().enabled = false;
        gameObject.transform.GetChild(0).gameObject.GetComponent<PolygonCollider2D>().enabled = false;
        yield return new WaitForSeconds(2f);
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
        gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
        gameObject.GetComponent<CircleCollider2D>().enabled = true;
        gameObject.transform.GetChild(0).gameObject.GetComponent<PolygonCollider2D>().enabled = true;
    }

    public void FondoNegroOn()
    {
        // With `raycastTarget` on, the full-screen image takes clicks and touches, blocking UI
        // underneath; off, they pass through.
        fondoNegro.GetComponent<Image>().raycastTarget = true;
    }

    public void FondoNegroOff()
    {
        fondoNegro.GetComponent<Image>().raycastTarget = false;
    }
}
