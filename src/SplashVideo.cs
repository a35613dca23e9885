using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine.SceneManagement;

public class SplashVideo : MonoBehaviour
{
    public bool vitalSplash, pelderixSplash, titanSplash, whiplashSplash, tFGSplash;
    void Start()
    {
        if (vitalSplash)
        {
            Handheld.PlayFullScreenMovie("Vital.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
        }
        else if (pelderixSplash)
        {
            Handheld.PlayFullScreenMovie("PELDERIX.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
        }
        else if (titanSplash)
        {
            Handheld.PlayFullScreenMovie("Titan.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
        }
        else if (whiplashSplash)
        {
            Handheld.PlayFullScreenMovie("Whiplash.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
        }
        else if (tFGSplash)
        {
            Handheld.PlayFullScreenMovie("BRAVAREN.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
        }
        SceneManager.LoadScene(1);
        
    }


}
