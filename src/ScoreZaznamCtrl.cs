/*
 * Fills one score row with rank, nickname and score, the score formatted with
 * Utils.OdsazeneTisice. For a new record it can swap the nickname label for an input field and
 * read the typed name from it.
 */
using Assets.Scripts.NoMono;
using UnityEngine;
using UnityEngine.UI;

public class ScoreZaznamCtrl : MonoBehaviour {

    public Text poradiText;
    public Text prezdivkaText;
    public Text scoreText;

    public InputField vstupProJmeno;
    
    public void Nastav(ScoreZaznamData data)
    {
        poradiText.text = data.Poradi.ToString();
        prezdivkaText.text = data.Prezdivka;
        scoreText.text = Utils.OdsazeneTisice(data.Score);
    }

    public void AktivujZadavani()
    {
        prezdivkaText.gameObject.SetActive(false);
        vstupProJmeno.gameObject.SetActive(true);
    }

    public string GetNewName()
    {
        return vstupProJmeno.text;
    }
}
