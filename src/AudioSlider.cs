using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using TMPro;

public class AudioSlider : MonoBehaviour
{
    private AudioManager audioManager; //Sound manager
    Slider slider; //Volume slider

    [SerializeField] private string volumeMeterName; //Volume meter name, is slider meant for music stream or sound clip

    void Start()
    {
        audioManager = FindObjectOfType<AudioManager>();

        //When slider value change, change volumes of sounds or music
        slider = GetComponent<Slider>();

        // volumeMeterName must be exactly "sounds" or "musics"; any other value leaves the slider
        // unlinked.
        if(volumeMeterName == "sounds")
        {
            // The slider ends up showing the last entry's volume. With an empty array it keeps its
            // own value.
            foreach (var _sound in audioManager.sounds)
            {
                slider.value = _sound.volume;
            }
        }

        if (volumeMeterName == "musics")
        {
            foreach (var _sound in audioManager.musics)
            {
                slider.value = _sound.volume;
            }
        }
    }

    /// <summary>
    /// Every entry gets the same unscaled volume; each Sound's volumeFactor still scales it.
    /// </summary>
    public void Sliding()
    {
        if(volumeMeterName == "sounds")
        {
            foreach (var _sound in audioManager.sounds)
            {
                _sound.SetVolume(slider.value);
            }
        }
        
        if(volumeMeterName == "musics")
        {
            foreach (var _sound in audioManager.musics)
            {
                _sound.SetVolume(slider.value);
            }
        }
    }
}
