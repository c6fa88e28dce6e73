/*
 * Central audio helper holding the game's clips and two volume levels. Music goes through the one
 * musicSource. Positioned one-shot effects each get a temporary GameObject. Looping or owned
 * sounds get an AudioSource added to the caller's object.
 */
using UnityEngine;

public class SoundHandler : MonoBehaviour {

    public AudioSource lowWind;
    public AudioClip engineExplode;
    public AudioClip aircraftExplode;
    public AudioClip missileLaunch;
    public AudioClip[] impacts;
    public AudioClip announcement;
    public AudioClip lockBeep;
    public AudioClip catNormal;
    public AudioClip catScared;
    public AudioClip waterImpact;
    public AudioClip alarm;
    public AudioClip landingGear;
    public AudioClip touchDown;
    public AudioClip gameNormalMusic;
    public AudioClip gameDangerMusic;
    public AudioClip menuMusic;
    public AudioSource musicSource;
    public float sfxVol = 1;
    public float musicVol = 1;

	// Use this for initialization
	void Start () {
	}

    public void playMusic(AudioClip music)
    {
        // Passing null stops the music and clears the clip, so the next non-null clip always
        // starts fresh.
        if (music == null)
        {
            musicSource.Stop();
            musicSource.clip = null;
            return;
        }

        // If the same clip is requested again it is not restarted, and its volume is not updated.
        if (musicSource.clip != music)
        {
            musicSource.clip = music;
            musicSource.volume = musicVol;
            musicSource.Play();
        }
        
    }

    public void playAudio(AudioClip clip, Vector3 pos)
    {
        // Effects play only when sfxVol is exactly 1; any lower value, such as 0.5, skips the
        // sound. The source's own volume is left at its default.
        if (clip != null && sfxVol == 1)
        {
            GameObject _audioObj = new GameObject(clip.name, typeof(AudioSource));
            _audioObj.transform.position = pos;
            AudioSource audio = _audioObj.GetComponent<AudioSource>();
            audio.dopplerLevel = 0.0f;
            // Linear rolloff makes the sound fade to silence at 800 units from pos.
            audio.maxDistance = 800;
            audio.rolloffMode = AudioRolloffMode.Linear;
            audio.clip = clip;
            audio.Play();
            // The temporary object is destroyed once the clip has had time to finish.
            Object.Destroy(_audioObj, clip.length);
        }
    }

    public AudioSource setAudioSource(AudioClip clip, GameObject obj)
    {
        // The new source is not started here. The caller plays it and it stays on obj, so it lives
        // as long as obj does.
        AudioSource source = obj.AddComponent<AudioSource>();
        source.clip = clip;
        source.dopplerLevel = 0;
        source.volume = sfxVol;
        return source;
    }

	// Update is called once per frame
	void Update () {
	
	}
}
