/*
 * Keeps one sound player alive across scene loads and plays clips through child AudioSources
 * picked by index: child 0 for music, child 2 for button and coin effects, and child 3 for level
 * fail or complete clips. Slider values are written to PlayerPrefs under GameConstants keys as
 * they change. Other scripts reach it through the static _instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager_Script : MonoBehaviour {

    #region variables
    public static SoundManager_Script _instance = null;

    public Slider volumeSilder;
    public Slider musicSilder;

    public AudioClip mmSound;
    public AudioClip gpSound;
    public AudioClip ssSound;
    public AudioClip buttonClick;
    public AudioClip CoinsAdded;
    public AudioClip levelFail;
    public AudioClip levelComplete;

    #endregion

    #region Unity Callbacks

    /// <summary>
    /// The first instance claims _instance; a later one, such as one in a newly loaded scene,
    /// destroys its own object so only one set of sources plays.
    /// </summary>
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    #endregion

    #region Custom Methods

    // set main fx volume
    public void changeVolume()
    {
        PlayerPrefs.SetFloat(GameConstants.fxVolume, volumeSilder.value);
        // Reads back the value just saved, so both effect sources get the slider value and share
        // one volume.
        transform.GetChild(2).GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat(GameConstants.fxVolume, 0.4f);
        transform.GetChild(3).GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat(GameConstants.fxVolume, 0.4f);
    }

    //set music volume
    public void changeMusic_Vol()
    {
        // Only child 0 follows the music slider; the value is applied first and then saved.
        transform.GetChild(0).GetComponent<AudioSource>().volume = musicSilder.value;
        PlayerPrefs.SetFloat(GameConstants.musicVolume, musicSilder.value);
    }

    //set volume slider value
    public void set_AudioListinerVolume(float volume)
    {
        volumeSilder.value = volume;
    }

    // play any audio
    public void playMusic_Sound(AudioClip clip)
    {
        transform.GetChild(0).GetComponent<AudioSource>().clip = clip;
        transform.GetChild(0).GetComponent<AudioSource>().Play();
    }

    public void gp_Sound_Stop()
    {
        transform.GetChild(0).GetComponent<AudioSource>().Stop();
    }

	public void gp_Sound_Resume()
    {
        // Calling Play after a Stop starts the current clip from its beginning, not from where it
        // stopped.
        transform.GetChild(0).GetComponent<AudioSource>().Play();
    }

    // button click sound

    public void buttonClickSound()
    {
        // Button and coin sounds share child 2, so starting one cuts off the other.
        transform.GetChild(2).GetComponent<AudioSource>().clip = buttonClick;
        transform.GetChild(2).GetComponent<AudioSource>().Play();
    }

    // coins added sound

	public void CoinsAddedSound()
	{
        transform.GetChild(2).GetComponent<AudioSource>().clip = CoinsAdded;
        transform.GetChild(2).GetComponent<AudioSource>().Play();
	}
    
	public void levelFail_Or_CompleteSound(AudioClip clip)
	{
        transform.GetChild(3).GetComponent<AudioSource>().clip = clip;
        transform.GetChild(3).GetComponent<AudioSource>().Play();	
	}

	public void levelFail_Or_CompleteSoundOff()
	{
		transform.GetChild(3).GetComponent<AudioSource>().Stop();
	}

	#endregion

}
