/*
 * Keeps the current game's score and clock and the high-score table stored in a text file. The
 * clock counts milliseconds only while GameCtrl.HraBezi and casBezi are both true. Each jump adds
 * 10000 points, and the time bonus falls by 1 point per 10 ms, so 45000 ms leaves 5500. The table
 * is loaded and sorted in Awake. NovyZaznam appends an unsorted entry, so SeradScoreList and
 * UlozScoreList must follow it.
 */
using System.Collections.Generic;
using Assets.Scripts.NoMono;
using UnityEngine;

public class ScoreMng : MonoBehaviour
{
    public bool zadaniNovehoZaznamu;
    public string nazevSouboru;
    private string cesta;
    public List<ScoreZaznamData> zaznamy;
    private int _zakladniScore;
    private float _gameTime; 
    public int BaseScore
    {
        get { return _zakladniScore; }
        private set { _zakladniScore = value; }
    }

    public float GameTime
    {
        get { return _gameTime; }
        private set { _gameTime = value; }
    }

    public int TimeBonus
    {
        // The bonus drops by one point per 10 ms of play and is 0 at 100000 ms.
        get { return 10000 - (int)(GameTime/10f); }
    }

    public int TotalScore
    {
        get { return BaseScore + TimeBonus; }
    }

    public bool casBezi;

    private void Awake()
    {
        cesta = System.IO.Path.Combine(Application.persistentDataPath, nazevSouboru+".txt");
        zaznamy = new List<ScoreZaznamData>();
        NactiScoreList();
    }

    private void Update()
    {
        if (GameCtrl.HraBezi && casBezi)
        {
            GameTime += Time.deltaTime * 1000;
        }
    }

    public void NavysScore()
    {
        BaseScore += 10000;
    }

    void NactiScoreList()
    {
        if (System.IO.File.Exists(cesta))
        {
            // Each line is expected as "nickname;score", the format written by
            // ScoreZaznamData.ToString.
            string[] aktualniZaznamy = System.IO.File.ReadAllLines(cesta);
            for (int i = 0; i < aktualniZaznamy.Length; i++)
            {
                string[] dilek = aktualniZaznamy[i].Split(';');
                ScoreZaznamData predloha = new ScoreZaznamData(int.Parse(dilek[1]));
                predloha.Prezdivka = dilek[0];
                zaznamy.Add(predloha);
            }

            SeradScoreList();
        }
        else
        {
            // Creates an empty file so the next load finds it, and the table starts empty.
            System.IO.File.Create(cesta).Dispose();
        }
    }

    public void NewGame()
    {
        GameTime = 0;
        BaseScore = 0;
    }

    public void SeradScoreList()
    {
        zaznamy.Sort();
        for (int i = 0; i < zaznamy.Count; i++)
        {
            zaznamy[i].Poradi = i + 1;
        }
    }

    public ScoreZaznamData NovyZaznam()
    {
        ScoreZaznamData zaznam = new ScoreZaznamData(TotalScore);
        zaznamy.Add(zaznam);
        return zaznam;
    }

    public void UlozScoreList()
    {
        string[] pomZaz = new string[zaznamy.Count];
        for (int i = 0; i < pomZaz.Length; i++)
        {
            // Lines are written in list order, so the saved file keeps whatever order the list has
            // when this is called.
            pomZaz[i] = zaznamy[i].ToString();
        }
        System.IO.File.WriteAllLines(cesta, pomZaz);
    }
}
