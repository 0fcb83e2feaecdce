/*
 * Plays the game's music and explosion sound, using the native Android audio plugin when
 * GameCtrl.android is set and a Unity AudioSource otherwise. Start loads and loops both tracks,
 * applies the volume from Settings and begins the main track. HrajMoon and HrajPower swap between
 * the two tracks by pausing everything first, and OnDestroy frees the native resources.
 */
using UnityEngine;

public class AudioCtrl : MonoBehaviour {

    AudioSource audioSource; //audio source komponenta
    Settings settings;

    public AudioClip moonGarden;		//soundove podklady
    public AudioClip powerUp;
        
    [Header("For develop")]
    public int startTime;       //na kolika ms od zacatku hudba zacina (obe hudby musi mit stejny)

    bool prvniSpusteni;

    int androidMoonGarden;		//id androidich zdroju
    int androidPowerUp;
    int explosion;

    /// <summary>
    /// Runs before Start, so settings is ready when Start calls NastavVolume, and the first-play
    /// flag is set before the first HrajMoon.
    /// </summary>
    void Awake()
    {
        prvniSpusteni = true;

        audioSource = GetComponent<AudioSource>();      //ziskani audio source komponenty
        settings = GetComponent<Settings>();            //ziskani sctriptu Settings
    }

    void Start()
    {
        if (GameCtrl.android)
        {
            AndroidNativeAudio.makePool(16);                                        //vytvori pool na realtime sfx

            androidMoonGarden = ANAMusic.load("Moon Garden.mp3", false, false, null, false);    //nacte audio clip-y
            androidPowerUp = ANAMusic.load("Power Up.ogg", false, false, null, false);
            explosion = AndroidNativeAudio.load("Exp.ogg", false, null);

            // Looping keeps the track repeating until another track is started in its place.
            ANAMusic.setLooping(androidMoonGarden, true);                           //audio je na nekonecnou smycku
            ANAMusic.setLooping(androidPowerUp, true);

            NastavVolume();                                                         //nastavi hlasitost
        }

        HrajMoon();                                                                 //zahraje hudbu
    }

    /// <summary>
    /// Applies settings.musicVolume to both Android tracks; call it again after the setting
    /// changes. Off Android it does nothing, so the AudioSource volume is not touched here.
    /// </summary>
    public void NastavVolume()      //nastavi hlasitost hudby
    {
        if (GameCtrl.android)
        {
            ANAMusic.setVolume(androidMoonGarden, settings.musicVolume, -1);
            ANAMusic.setVolume(androidPowerUp, settings.musicVolume, -1);
        }
    }
    
    public void HrajMoon()      //zahraje hudbu
    {
        int startTimeFinalni = 0;

        if (prvniSpusteni)      //pokud je to prvni spusteni tak hraje od zacatku
        {
            prvniSpusteni = false;
            startTimeFinalni = 0;
        }
        else
        {
            //vybere nahodne jestli zacne hrat od zacatku nebo od startTime
            int rand = (int)Random.Range(0, 1.999f);

            if (rand == 0)
            {
                startTimeFinalni = 0;
            }
            else
            {
                startTimeFinalni = startTime;
            }
        }

        if (GameCtrl.android)           //android
        {
            // Pausing all players first keeps the power-up track from playing over this one.
            ANAMusic.pauseAll();        //pozastavit vsechnu jinou hudbu
            ANAMusic.seekTo(androidMoonGarden, startTimeFinalni);      //seek na pozadovany cas (pokud neni 0)
            
            ANAMusic.play(androidMoonGarden, null);            //spusteni audio clipu
        }
        else        //unity editor a pc
        {
            audioSource.Stop();                 //zastaveni puvdni hudby
            audioSource.clip = moonGarden;      //nastaveni hudby
            // startTime is in milliseconds while AudioSource.time is in seconds, so 2500 becomes
            // 2.5.
            audioSource.time = startTimeFinalni / 1000f; //seek na pozadovany cas (pokud neni 0)
            audioSource.Play();                 //spusteni hudby
        }



    }

    public void HrajPower()     //zahraje powerup hudbu
    {
        if (GameCtrl.android)           //android
        {
            ANAMusic.pauseAll();        //pozastavit vsechnu jinou hudbu
            ANAMusic.seekTo(androidPowerUp, 0);
            ANAMusic.play(androidPowerUp, null);            //spusteni audio clipu
        }
        else        //unity editor a pc
        {
            audioSource.Stop();
            audioSource.clip = powerUp;
            audioSource.time = 0f;
            audioSource.Play();
        }
    }

    public void HrajExp()   //zahraje efekt exploze
    {
        // Plays the loaded SoundPool sample once (loop count 0) at normal speed (rate 1) with
        // priority 1, taking the left volume from settings.fxVolume.
        AndroidNativeAudio.play(explosion, settings.fxVolume, -1f, 1, 0, 1f);

    }

    void OnDestroy()    //uvolnuje klipy z cache
    {
        AndroidNativeAudio.unload(explosion);
        AndroidNativeAudio.releasePool();
        ANAMusic.release(androidMoonGarden);
        ANAMusic.release(androidPowerUp);
    }
}
