using UnityEngine;

/// <summary>
/// Plays and stops the scene's sounds by the name of the object that holds each AudioSource.
/// </summary>
public class SoundController : MonoBehaviour
{
    public static SoundController instance;

    void Awake()
    {
        instance = this;
    }

    public void Play(string name)
    {
        GameObject.Find(name).GetComponent<AudioSource>().Play();
    }

    public void Stop(string name)
    {
        GameObject.Find(name).GetComponent<AudioSource>().Stop();
    }
}
