/*
 * Runs one peg in a peg-jumping board game. On Start each peg claims the "Dira"-tagged hole under
 * its collider. The player drags a peg with the mouse, and on release VyhodnotTah accepts the jump
 * only if the target hole is free, about 4 units away and a different peg lies between the two
 * holes. The jumped peg goes to GameCtrl.KolikSebran. Other code calls VyhodnotZdaJeKamSkakat to
 * ask whether any jump is still possible, and JsiSkocen to make a jumped peg stop colliding and
 * play its sound and destroy animation.
 */
using UnityEngine;

public class Kolik : MonoBehaviour
{
	GameCtrl gameCtrl;
    CircleCollider2D coll;
    
	GameObject aktualniDira;
    GameObject novaDira;
    /// <summary>
    /// Each frame Lerp covers half of the remaining gap, e.g. a peg 8 units from its target is 4
    /// away after one frame and 2 after the next.
    /// </summary>
    float smoothFactorPohybu = 0.5f;
    /// <summary>
    /// Accepted jump length is 3.9 to 4.1 units.
    /// </summary>
    float toleranceNovePozice = 0.1f;
    ContactFilter2D filter;
    bool presunKoliku;
    Animator anim;

	AudioCtrl myAudio;
	
	int ballDestroyTrig;
	[Header("For develop")]
	public bool sledovanyKolik;
	AudioSource audioSource;

    void Awake()
	{
		audioSource = GetComponent<AudioSource>();
        coll = GetComponent<CircleCollider2D>();

        // Triggers must be included so that OverlapCollider in VyhodnotTah finds the hole
        // colliders.
        filter = new ContactFilter2D();
        filter.useTriggers = true;
    }

	void Start ()
	{
		myAudio = GameObject.Find("Global").GetComponent<AudioCtrl>();

		anim = GetComponentInChildren<Animator>();
		ballDestroyTrig = Animator.StringToHash("BallDestroy");

		gameCtrl = GameObject.Find("Global").GetComponent<GameCtrl>();
        // Needs coll, which Awake assigns before any Start runs.
        NajdiSvojiDiru();
	}


	void Update ()
	{
		// Every peg gets this click, and only the one whose collider contains the cursor starts
		// dragging.
		if (Input.GetMouseButtonDown(0))
		{
            if(GameCtrl.HraBezi)
                gameCtrl.CasStart();
            Vector3 ray = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			if (coll.OverlapPoint(ray))
			{
                presunKoliku = true;
			}
		}

        if (presunKoliku && Input.GetMouseButton(0))
        {
            transform.position = Vector2.Lerp(transform.position, Camera.main.ScreenToWorldPoint(Input.mousePosition), smoothFactorPohybu);
        }

		if (presunKoliku && Input.GetMouseButtonUp(0))
		{
			presunKoliku = false;
			VyhodnotTah();
		}

		//pokud jsem nezačal pohyb kolíkem, tak se natahuje na svoji díru
        if (!presunKoliku)
        {
            transform.position = Vector2.Lerp(transform.position, aktualniDira.transform.position, smoothFactorPohybu);
        }
	}

    /// <summary>
    /// If several holes lie under the collider, the last one in the search order is kept.
    /// </summary>
    void NajdiSvojiDiru()
    {
        GameObject[] diry = GameObject.FindGameObjectsWithTag("Dira");
        foreach (GameObject dira in diry)
        {
			//pokud je kolík nad konkrétní dírou
            if (coll.OverlapPoint(dira.transform.position))
            {
				//aktualni dira je ta, která je pod kolíkem
                aktualniDira = dira;
				//aktuální díra zaznamená, že na ní je kolík
                aktualniDira.GetComponent<Dira>().kolikNaDire = gameObject;
            }
        }
    }

    void VyhodnotTah()
    {
        bool tahPodarilVykonat = false;

        // Only the first 5 overlapping colliders are examined.
        Collider2D[] pouzite = new Collider2D[5];
        int collisionCount = coll.OverlapCollider(filter, pouzite);
        for (int i = 0; i < collisionCount; i++)
        {
            // Once a jump succeeds, further overlapping holes are ignored.
            if(!tahPodarilVykonat && pouzite[i].CompareTag("Dira"))
            {
                novaDira = pouzite[i].transform.gameObject;
				//je volna ?
				if(novaDira.GetComponent<Dira>().kolikNaDire == null)
				{
					//je ve spravne vzdalenosti?
					float distance = Mathf.Abs(Vector2.Distance(aktualniDira.transform.position, novaDira.transform.position));
					// Example: old hole (0,0), new hole (4,0) gives distance 4, which is in range.
					if (distance < (4 + toleranceNovePozice) && distance > (4 - toleranceNovePozice))
					{
						//vypocitej smer a zkus narazit na preskoceny kolik
						Vector2 direction = aktualniDira.transform.position - novaDira.transform.position;
						// The ray runs back from the new hole toward the old one, e.g. from (4,0)
						// leftward for 4 units, and so crosses a peg at (2,0).
						RaycastHit2D[] hits = Physics2D.RaycastAll(novaDira.transform.position, direction, distance);
						GameObject preskocenyKolik = null;
						foreach (RaycastHit2D hit in hits)
						{
							// The dragged peg itself is skipped. If several pegs are hit, the last
							// one is taken.
							if (hit.transform.CompareTag("Kolik") && hit.transform.GetInstanceID() != transform.GetInstanceID())
							{
								tahPodarilVykonat = true;
								preskocenyKolik = hit.transform.gameObject;
							}
						}

						//vyhodnoť výsledek
						if (preskocenyKolik != null)
						{
							// The old hole is freed before aktualniDira is reassigned, otherwise
							// the new hole would be cleared instead.
							UvolniDiru();
							aktualniDira = novaDira;
							aktualniDira.GetComponent<Dira>().kolikNaDire = gameObject;
							gameCtrl.KolikSebran(preskocenyKolik);
						}
					}
				}
			}
        }
        presunKoliku = false;
    }
	/// <summary>
	/// Metoda pouzita druhym kolikem pro vyhodnoceni zda muze skakat
	/// </summary>
    public bool VyhodnotZdaJeKamSkakat()
    {
        bool jeKamSkakat = false;
        // Stops at the first direction that allows a jump.
        if (ZkontrolujSmer(Vector2.left) || ZkontrolujSmer(Vector2.right) || ZkontrolujSmer(Vector2.up) || ZkontrolujSmer(Vector2.down))
        {
            jeKamSkakat = true;
        }
        return jeKamSkakat;
    }

    bool ZkontrolujSmer(Vector2 smer)
    {
        bool muzuSkakat = false;

        bool kolikNenalezen = false;
        bool kolikNalezen = false;

        RaycastHit2D[] hits = Physics2D.RaycastAll(aktualniDira.transform.position, smer, 4f);
        foreach (RaycastHit2D hit in hits)
        {
            if (hit.transform.CompareTag("Dira") && hit.transform.gameObject != aktualniDira)
            {
                // Occupied holes closer than 3 count as the peg to jump over; free holes at 3 or
                // more count as a landing spot, e.g. an occupied neighbour at 2 and a free hole at
                // 4. Both must be found along the ray.
                if (Vector2.Distance(aktualniDira.transform.position, hit.transform.position) < 3)
                {
                    //narazil jsem na kolik
                    if (hit.transform.GetComponent<Dira>().kolikNaDire != null)
                        kolikNalezen = true;
                }
                else if (hit.transform.GetComponent<Dira>().kolikNaDire == null)
                {
                    //nenarazil jsem na kolik
                    kolikNenalezen = true;
                }
            }
        }
        if (kolikNenalezen == true && kolikNalezen == true)
        {
            muzuSkakat = true;
        }

        return muzuSkakat;
    }

    public void UvolniDiru()
    {
        aktualniDira.GetComponent<Dira>().kolikNaDire = null;
    }

    public void JsiSkocen()
    {
		if (GameCtrl.android)
			myAudio.HrajExp();
		else
			audioSource.Play();
		
		//zakaz detekce kolize
		coll.enabled = false;
        anim.SetTrigger(ballDestroyTrig);
    }

	public void ZnicSe()
	{
		Destroy(gameObject);
	}
}
