/*
 * Loads the music and effects volumes from Settings into the sliders and sends slider changes back
 * to Settings. The first effects change is not forwarded and only sets inicializovano.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsScreenCtrl : MonoBehaviour {

    public Slider musicSlider;
    public Slider fxSlider;
    Settings settings;
    bool inicializovano;

    void OnEnable ()
    {
        settings = GameObject.Find("Global").GetComponent<Settings>();
        musicSlider.value = settings.musicVolume;
        fxSlider.value = settings.fxVolume;
    }

    public void MusicVolumeSeZmenilo()
    {
        settings.MusicVolumeSeZmenilo(musicSlider.value);

    }

    public void FxVolumeSeZmenilo()
    {
        // inicializovano is never reset, so the skip happens only once for this component.
        if(inicializovano)
            settings.FxVolumeSeZmenilo(fxSlider.value);
        else
            inicializovano = true;
    }
    

}
