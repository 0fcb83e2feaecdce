/*
 * Runs the peg game's screen flow and its game loop. Each screen method walks the obrazovky list
 * and activates only the panels it wants, so every panel must be added to that list in Start.
 * StartGame resets ScoreMng, rebuilds the pegs under the "Hra" object and sets HraBezi. Pegs
 * report each jump through KolikSebran, which sets konecHry when no peg can move, and the next
 * Update then calls EndGame. While the game runs, Update redraws the time and score from ScoreMng
 * every frame, and ScoreMng reads the static HraBezi to decide whether its clock advances.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.NoMono;
using UnityEngine;
using UnityEngine.UI;

public class GameCtrl : MonoBehaviour
{
    [Header("Reference")]
    public GameObject gameScreen;
    public GameObject gameUI;
    public GameObject mainMenu;
    public GameObject pauseScreen;
    public GameObject endGame;
    public GameObject scoreScreen;
    public GameObject reklamaScreen;
    public GameObject settingsScreen;
    public GameObject creditsScreen;
    public Text scoreText;
    public Text timeText;

    public Text baseScoreEnd;
    public Text gameTimeEnd;
    public Text timeBonusEnd;
    public Text totalScoreEnd;

    public Text baseScorePauseText;
    public Text gameTimePauseText;

    public GameObject diryPrefab;
    public GameObject kolikPrefab;

    /// <summary>
    /// Back returns to this screen. Only PauseGame (the pause screen) and MainMenu set it, so
    /// settings or credits opened from either one go back there.
    /// </summary>
    private GameObject minulaObrazovka;
    private GameObject hra;
    private ScoreMng scoreMng;
    private AudioCtrl myAudio;

    /// <summary>
    /// Set once in Awake. Settings reads it to gate its touch-based sound preview, and
    /// OnApplicationPause uses it for the music calls.
    /// </summary>
    public static bool android;

    [Header("ForDevelop")]
    public Text debugText;
    /// <summary>
    /// Holds the game time as last formatted by Update. PauseGame and EndGame reuse this value
    /// instead of reading ScoreMng again.
    /// </summary>
    private TimeSpan graphicTime;
    private List<GameObject> obrazovky;
    private List<GameObject> koliky;
    /// <summary>
    /// Static so that ScoreMng can read it without a reference. It is true from VytvorKoliky until
    /// a pause or the end of the game.
    /// </summary>
    private static bool _hraBezi;
    public static bool HraBezi
    {
        get { return _hraBezi; }
        private set { _hraBezi = value; }
    }

    /// <summary>
    /// Set by KolikSebran and acted on in Update, so the game ends on the frame after the last
    /// possible move.
    /// </summary>
    private bool konecHry;

    private Animator anim;
    private int scoreUpTrig;

    private void Awake()
    {
        android = false;
        if(Application.platform == RuntimePlatform.Android)
            android = true;
        scoreMng = GetComponent<ScoreMng>();
    }

    private void Start()
    {
        myAudio = GetComponent<AudioCtrl>();
        anim = scoreText.GetComponent<Animator>();
        scoreUpTrig = Animator.StringToHash("ScoreUp");

        obrazovky = new List<GameObject>();
        obrazovky.Add(gameScreen);
        obrazovky.Add(gameUI);
        obrazovky.Add(mainMenu);
        obrazovky.Add(endGame);
        obrazovky.Add(scoreScreen);
        obrazovky.Add(reklamaScreen);
        obrazovky.Add(pauseScreen);
        obrazovky.Add(settingsScreen);
        obrazovky.Add(creditsScreen);

        koliky = new List<GameObject>();

        konecHry = false;

        MainMenu();
    }

    private void FixedUpdate()
    {
        if (HraBezi)
        {
            if (Input.GetKey(KeyCode.Escape))
                PauseGame();
        }
    }

    private void Update()
    {
        if (HraBezi)
        {
            // GameTime counts milliseconds. For example, 65432 ms gives TotalMinutes 1, Seconds 5
            // and Milliseconds 432, shown as "1:5:432" with no zero padding.
            graphicTime = new TimeSpan(0,0,0,0,(int)scoreMng.GameTime);
            timeText.text = string.Format("{0}:{1}:{2}",(int)graphicTime.TotalMinutes, graphicTime.Seconds, graphicTime.Milliseconds);

            scoreText.text = Utils.OdsazeneTisice(scoreMng.BaseScore);

            // The end is deferred to Update so that KolikSebran finishes checking every remaining
            // peg before the screens change.
            if (konecHry)
                EndGame();
        }

    }

    /// <summary>
    /// Places one peg on each child hole of diryPrefab, parents it to hra and records it in koliky,
    /// then marks the game as running.
    /// </summary>
    private void VytvorKoliky()
    {
        Transform[] diry = new Transform[diryPrefab.transform.childCount];

        for (int i = 0; i < diry.Length; i++)
        {
            diry[i] = diryPrefab.transform.GetChild(i);

            // A hole placed exactly at the world origin gets no peg, so that hole starts the game
            // empty.
            if (diry[i].transform.position != Vector3.zero)
            {
                GameObject kolik = Instantiate(kolikPrefab, hra.transform);
                kolik.transform.position = (diry[i].position);
                koliky.Add(kolik);
            }
        }
        HraBezi = true;
    }

    public void CasStart()
    {
        // Starts the clock once. Further calls do nothing, and so does a call made before
        // VytvorKoliky has set HraBezi.
        if (HraBezi && !scoreMng.casBezi)
        {
            scoreMng.casBezi = true;
        }
    }

    /// <summary>
    /// Handles a peg that was jumped over: it frees its hole, drops it from koliky, scores 10000
    /// points, and then decides whether any move is left.
    /// </summary>
    public void KolikSebran( GameObject sebranyKolik)
    {
        anim.SetTrigger(scoreUpTrig);
        // The hole is freed before the peg's own handling runs, so that later move checks already
        // see the hole as empty.
        sebranyKolik.GetComponent<Kolik>().UvolniDiru();
        koliky.Remove(sebranyKolik);
        sebranyKolik.GetComponent<Kolik>().JsiSkocen();
        scoreMng.NavysScore();
        // Assumes the game has ended and clears the flag if any remaining peg can still jump. An
        // empty list therefore ends the game.
        konecHry = true;
        foreach (var kolik in koliky)
        {
            if (kolik.GetComponent<Kolik>().VyhodnotZdaJeKamSkakat())
            {
                konecHry = false;
            }
        }
    }

    public void StartGame()
    {
        foreach (var obrazovka in obrazovky)
        {
            if (obrazovka != null)
            {
                if (obrazovka == gameScreen || obrazovka == gameUI)
                {
                    obrazovka.SetActive(true);
                }
                else
                {
                    obrazovka.SetActive(false);

                }
            }

        }

        scoreMng.casBezi = false;
        konecHry = false;
        // gameScreen was activated just above. GameObject.Find returns only active objects, so
        // this lookup depends on that order.
        hra = GameObject.Find("Hra");
        scoreMng.NewGame();
        // Pegs from the previous game are destroyed and the list is emptied before the new set is
        // built.
        foreach (var kolik in koliky)
        {
            Destroy(kolik);
        }
        koliky.Clear();
        VytvorKoliky();
        myAudio.HrajPower();
    }
    public void PauseGame()
    {
        // Clearing HraBezi first stops the clock in ScoreMng and the per-frame display updates.
        HraBezi = false;
        foreach (var obrazovka in obrazovky)
        {
            if (obrazovka != null)
            {
                if (obrazovka == pauseScreen)
                {
                    obrazovka.SetActive(true);
                    minulaObrazovka = obrazovka;
                }
                else
                {
                    obrazovka.SetActive(false);

                }
            }

        }
        myAudio.HrajMoon();
        baseScorePauseText.text = Utils.OdsazeneTisice(scoreMng.BaseScore) ;
        gameTimePauseText.text = string.Format("{0}:{1}:{2}", (int)graphicTime.TotalMinutes, graphicTime.Seconds, graphicTime.Milliseconds);
    }
    public void ResumeGame()
    {
        foreach (var obrazovka in obrazovky)
        {
            if (obrazovka != null)
            {
                if (obrazovka == gameScreen || obrazovka == gameUI)
                {
                    obrazovka.SetActive(true);
                }
                else
                {
                    obrazovka.SetActive(false);

                }
            }

        }

        HraBezi = true;
        myAudio.HrajPower();
    }

    public void EndGame()
    {
        HraBezi = false;

        // Flags ScoreMng that the finished game's score is waiting to be entered as a new record.
        scoreMng.zadaniNovehoZaznamu = true;

        foreach (var obrazovka in obrazovky)
        {
            if (obrazovka != null)
            {
                if (obrazovka == endGame)
                {
                    obrazovka.SetActive(true);
                }
                else if(obrazovka != gameScreen)
                {
                    obrazovka.SetActive(false);
                }
            }

        }
        myAudio.HrajMoon();

        baseScoreEnd.text = Utils.OdsazeneTisice(scoreMng.BaseScore);
        gameTimeEnd.text = string.Format("{0}:{1}:{2}", (int)graphicTime.TotalMinutes, graphicTime.Seconds, graphicTime.Milliseconds);
        timeBonusEnd.text = Utils.OdsazeneTisice(scoreMng.TimeBonus);
        // TotalScore adds the time bonus to the base score, e.g. 3 jumps at 45000 ms give 30000 +
        // 5500 = 35500, shown as "35 500".
        totalScoreEnd.text = Utils.OdsazeneTisice(scoreMng.TotalScore);
    }

    public void ScoreScreen()
    {
        foreach (var obrazovka in obrazovky)
        {
            if (obrazovka != null)
            {
                if (obrazovka == scoreScreen)
                {
                    obrazovka.SetActive(true);
                }
                else
                {
                    obrazovka.SetActive(false);
                }
            }

        }
    }

    public void MainMenu()
    {
        foreach (var obrazovka in obrazovky)
        {
            if (obrazovka != null)
            {
                if (obrazovka == mainMenu)
                {
                    minulaObrazovka = obrazovka;
                    obrazovka.SetActive(true);
                }
                else
                {
                    obrazovka.SetActive(false);
                }
            }

        }
    }

    public void SettingsScreen()
    {
        foreach (var obrazovka in obrazovky)
        {
            if (obrazovka != null)
            {
                if (obrazovka == settingsScreen)
                {
                    obrazovka.SetActive(true);
                }
                else
                {
                    obrazovka.SetActive(false);
                }
            }

        }
    }

    public void CreditsScreen()
    {
        foreach (var obrazovka in obrazovky)
        {
            if (obrazovka != null)
            {
                if (obrazovka == creditsScreen)
                {
                    obrazovka.SetActive(true);
                }
                else
                {
                    obrazovka.SetActive(false);
                }
            }

        }
    }

    public void ReklamaScreen()
    {
        foreach (var obrazovka in obrazovky)
        {
            if (obrazovka != null)
            {
                if (obrazovka == reklamaScreen)
                {
                    obrazovka.SetActive(true);
                }
                else
                {
                    obrazovka.SetActive(false);
                }
            }

        }
    }

    public void DoObchodu()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.Renrilin.SolitaireBalls");
    }

    /// <summary>
    /// Shows only minulaObrazovka. If that screen is not in obrazovky, every listed screen is
    /// hidden.
    /// </summary>
    public void Back()
    {
        foreach (var obrazovka in obrazovky)
        {
            if (obrazovka != null)
            {
                if (obrazovka == minulaObrazovka)
                {
                    obrazovka.SetActive(true);
                }
                else
                {
                    obrazovka.SetActive(false);
                }
            }

        }
    }

    /// <summary>
    /// If the app is sent to the background mid-game, it is paused. On Android, returning to the
    /// foreground plays the pause-screen music track again.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            if(HraBezi)
                PauseGame();
            if (android)
                ANAMusic.pauseAll();
        }
        if (!pause && android)
        {
            myAudio.HrajMoon();
        }
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
