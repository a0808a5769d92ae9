/*
 * Plays named sound effects and music from one object kept across scene loads. Each Sound entry
 * holds its settings and, once Start has run, its own AudioSource on a child object, which Play
 * updates from those settings. Lookups by exact name go through PlaySound, PlayMusic, StopSound
 * and StopMusic, which log a warning when nothing matches. FadeBetweenMusics, Update and Check
 * share sound1, sound2, fadeSpeed and isFading to cross-fade two music entries frame by frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using System;

[System.Serializable]
public class Sound
{
    public string name; //Sound name
    public AudioClip clip; //Sound clip

    private AudioSource source; //Audio source

    [Range(0, 256)]
    public int priority = 125; //Prioritize some sound to override others

    [Range(0f, 1f)]
    public float volume = 0.5f; //Volume

    [Range(-3f, 3f)]
    public float pitch = 1f; //Pitch

    [Range(-1f, 1f)]
    public float pan; //Left, right or something

    [Range(0f, 1f)]
    public float spatialBlend; //2D or 3D sound

    [Range(0f, 1.1f)]
    public float reverbZone = 1f; //Add reverb

    [Range(0f, 2f)]
    public float volumeFactor = 1f; //Volume factor, so some sounds will be quieter than others

    public bool loop; //Loop sound if true
    public bool playOnAwake; //Play sound after scene load

    //Sound component functions, i.e. play, stop and so on.
    public void SetSource(AudioSource _source)
    {
        // SetSource must run before Play, Stop or SetVolume, which all use this source; only the
        // clip is set here, and the other settings are applied on each Play.
        source = _source;
        source.clip = clip;
    }
    public void Play()
    {
        // The effective level is volume times volumeFactor, e.g. 0.5 × 0.6 gives 0.3.
        source.volume = volume * volumeFactor;
        source.pitch = pitch;
        source.panStereo = pan;
        source.spatialBlend = spatialBlend;
        source.loop = loop;
        source.playOnAwake = playOnAwake;

        source.Play();
    }
    public void Stop()
    {
        source.Stop();
    }
    public void SetVolume(float _volume)
    {
        volume = _volume;
        // The base volume is kept apart from the factor, e.g. 0.8 with factor 0.5 stores 0.8 and
        // sets the source to 0.4.
        source.volume = _volume * volumeFactor;
    }
}

public class AudioManager : MonoBehaviour
{
    public Sound[] sounds; //List of sounds
    public Sound[] musics; //List of music streams

    private Sound sound1;
    private Sound sound2;

    private float fadeSpeed;
    private bool isFading;

    private void Awake()
    {
        // A second object tagged AudioManager means one already exists, so this copy is destroyed.
        if(GameObject.FindGameObjectsWithTag("AudioManager").Length > 1)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        for (int i = 0; i < sounds.Length; i++)
        {
            // Child names carry the index and entry name, e.g. Sound_2_Swab.
            GameObject _go = new GameObject("Sound_" + i + "_" + sounds[i].name);
            _go.transform.SetParent(this.transform);
            sounds[i].SetSource(_go.AddComponent<AudioSource>());
        }

        for (int i = 0; i < musics.Length; i++)
        {
            GameObject _go = new GameObject("Music_" + i + "_" + musics[i].name);
            _go.transform.SetParent(this.transform);
            musics[i].SetSource(_go.AddComponent<AudioSource>());
        }

        PlayMusic("piano");
    }

    //PlaySound, PlayMusic and so on are just few functions to play/stop/change sound and music volumes realtime
    public void PlaySound(string _name)
    {
        foreach (Sound _sound in sounds)
        {
            if (_name == _sound.name)
            {
                _sound.Play();
                return;
            }
        }

        Debug.LogWarning("AudioManager: Sound not found in list, " + _name);
        return;
    }

    public void PlayMusic(string _name)
    {
        foreach (Sound _sound in musics)
        {
            if (_name == _sound.name)
            {
                _sound.Play();
                return;
            }
        }

        Debug.LogWarning("AudioManager: Music not foundin list, " + _name);
        return;
    }
    public void StopSound(string _name)
    {
        foreach (Sound _sound in sounds)
        {
            if (_name == _sound.name)
            {
                _sound.Stop();
                return;
            }
        }

        Debug.LogWarning("AudioManager: Sound not found in list, " + _name);
        return;
    }

    public void StopMusic(string _name)
    {
        foreach (Sound _sound in musics)
        {
            if (_name == _sound.name)
            {
                _sound.Stop();
                return;
            }
        }

        Debug.LogWarning("AudioManager: Music not foundin list, " + _name);
        return;
    }

    public void FadeBetweenMusics(string _name, string _name2, float speed = 1f)
    {
        //You can fade between musics like gaming music to main menu music
        foreach (Sound _sound in musics)
        {
            if (_name == _sound.name)
            {
                // The whole list is scanned, so with duplicate names the last match is used.
                sound1 = _sound;
            }

            if (_name2 == _sound.name)
            {
                sound2 = _sound;
            }
        }

        fadeSpeed = speed;

        isFading = true;

        // This is set on the field, so Play starts the incoming track silent.
        sound2.volume = 0;
        sound2.Play();

        StartCoroutine(Check());
    }

    void Update()
    {
        if (isFading)
        {
            // fadeSpeed is seconds per full volume unit: at speed 2, a track at 0.5 reaches 0
            // after 1 second while the other rises by 0.5.
            sound1.SetVolume(sound1.volume - Time.deltaTime / fadeSpeed);
            sound2.SetVolume(sound2.volume + Time.deltaTime / fadeSpeed);
        }
    }

    IEnumerator Check()
    {
        // Once the outgoing track is silent, fading stops and it takes the incoming level, which
        // is about its own starting level, so a later Play of it is audible.
        yield return new WaitUntil(() => sound1.volume <= 0);
        isFading = false;
        sound1.Stop();
        sound1.volume = sound2.volume;
    }
}
