/*
 * Builds the high-score list inside a scroll content. Each time the screen is enabled it asks
 * ScoreMng for a pending new record, rebuilds one row per sorted record, and scrolls to the new
 * row, which switches into name entry. MainMenu then stores the typed nickname, saves the list and
 * goes to the ad screen. If no record is pending, it goes straight back to the main menu.
 */
using Assets.Scripts.NoMono;
using UnityEngine;

public class ScoreScreenCtrl : MonoBehaviour
{

    public Transform content;
    public GameObject zaznamPrefab;
    float vyskaZaznamu;

	GameCtrl gameCtrl;
    ScoreMng scoreMng;

	ScoreZaznamData novyZaznamData;
	GameObject novyZaznamPamet;

	private void Awake()
	{
		gameCtrl = GameObject.Find("Global").GetComponent<GameCtrl>();
		scoreMng = GameObject.Find("Global").GetComponent<ScoreMng>();
	}

	void OnEnable ()
    {
        if(scoreMng.zadaniNovehoZaznamu)
        {
            //připravit si data
            novyZaznamData = scoreMng.NovyZaznam();
        }

        VypisVsechnyZaznamy();
    }

    void VypisVsechnyZaznamy()
    {
        // Sorting comes first so that row i shows the record at index i.
        scoreMng.SeradScoreList();

        //smaž všechny věci v contentu
        Transform[] children = new Transform[content.childCount];

        for (int i = 0; i < children.Length; i++)
            children[i] = content.GetChild(i);

        for (int i = 0; i < children.Length; i++)
            Destroy(children[i].gameObject);

        for (int i = 0; i < scoreMng.zaznamy.Count; i++)
        {
            GameObject zaznamGo = Instantiate(zaznamPrefab, content, false);
            vyskaZaznamu = zaznamGo.GetComponent<RectTransform>().rect.height;
            // Row i is centred at -(i*h + h/2), e.g. with h = 50 the rows sit at -25, -75, -125.
            zaznamGo.transform.localPosition = new Vector2(zaznamGo.transform.localPosition.x, -(i * vyskaZaznamu + vyskaZaznamu / 2));

            zaznamGo.GetComponent<ScoreZaznamCtrl>().Nastav(scoreMng.zaznamy[i]);

            // The new row is found by comparing each record with the data from NovyZaznam using
            // ==.
            if (scoreMng.zadaniNovehoZaznamu && scoreMng.zaznamy[i] == novyZaznamData)
            {
                novyZaznamPamet = zaznamGo;
                zaznamGo.GetComponent<ScoreZaznamCtrl>().AktivujZadavani();
            }
        }
        //nastav komu jak velký je obsah pro scrollbar ( aby šel scrollovat)
        content.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, scoreMng.zaznamy.Count * vyskaZaznamu);

        //nastav nový obsah na nulu
        content.localPosition = new Vector2(content.localPosition.x, 0f);

        if (scoreMng.zadaniNovehoZaznamu)
        {
            // For row 2 with h = 50 this gives -(-125) - 25 = 100, which moves the content up by
            // two rows and shows the new row at the top.
            content.localPosition = new Vector2(content.localPosition.x, -novyZaznamPamet.transform.localPosition.y - vyskaZaznamu/2);
        }
    }

    public void MainMenu()
    {
        if (scoreMng.zadaniNovehoZaznamu)
        {
            novyZaznamData.Prezdivka = novyZaznamPamet.GetComponent<ScoreZaznamCtrl>().GetNewName();
            scoreMng.UlozScoreList();
            // The flag is cleared after saving, so the next OnEnable shows the list without name
            // entry.
            scoreMng.zadaniNovehoZaznamu = false;
            gameCtrl.ReklamaScreen();

        }
        else
        {
            gameCtrl.MainMenu();
        }
    }
}
