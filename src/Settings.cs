/*
 * Loads and saves the music and effects volumes as "key;value" lines in a text file. Both volumes
 * default to 0.5 until NactiNastaveni reads the file. A music change is applied at once through
 * AudioCtrl. On Android, an effects change plays a sample sound only after every finger has left
 * the screen, so dragging the slider does not repeat the sound.
 */
using UnityEngine;

public class Settings : MonoBehaviour
{
    public string nazevSouboru;
    private string cesta;

    private AudioCtrl audioCtrl;
    
    public float musicVolume;
    public float fxVolume;

    private bool bylaZmena;
    
    private const string music= "MusicVolume";
    private const string fx = "FxVolume";

    void Awake()
    {
        audioCtrl = GetComponent<AudioCtrl>();
        cesta = System.IO.Path.Combine(Application.persistentDataPath, nazevSouboru + ".txt");
        musicVolume = 0.5f;
        fxVolume = 0.5f;
        NactiNastaveni();
    }

    private void FixedUpdate()
    {
        // bylaZmena is set on every slider change, but the sound plays once, on the first physics
        // step with no touch.
        if (GameCtrl.android && bylaZmena && Input.touchCount == 0)
        {
            bylaZmena = false;
            audioCtrl.HrajExp();
        }
    }

    void NactiNastaveni()
    {
        if (System.IO.File.Exists(cesta))
        {
            string[] casti = System.IO.File.ReadAllLines(cesta);
            for (int i = 0; i < casti.Length; i++)
            {
                string[] dilek = casti[i].Split(';');
                // Unknown keys are ignored, so a missing line leaves its default of 0.5.
                switch (dilek[0])
                {
                    case music:
                        musicVolume = float.Parse(dilek[1], System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case fx:
                        fxVolume = float.Parse(dilek[1], System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    default:
                        break;
                }
            }

            
        }
        else
        {
            System.IO.File.Create(cesta).Dispose();
        }
    }

    public void MusicVolumeSeZmenilo(float value)
    {
        musicVolume = value;
        audioCtrl.NastavVolume();
    }
    public void FxVolumeSeZmenilo(float value)
    {
        fxVolume = value;
        bylaZmena = true;
    }

    public void UlozNastaveni()
    {
        string[] pomZaz = new string[2];
        // The float uses the invariant format, which matches the float.Parse used when loading,
        // whatever the device language.
        pomZaz[0] = System.FormattableString.Invariant($"{music};{musicVolume}");
        pomZaz[1] = System.FormattableString.Invariant($"{fx};{fxVolume}");
       
        System.IO.File.WriteAllLines(cesta, pomZaz);
    }
}
