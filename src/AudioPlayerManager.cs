/*
 * Keeps one audio object alive across scene loads. The first instance is stored and kept through
 * loads, later copies destroy themselves, and Start plays the object's AudioSource.
 */
using UnityEngine;

public class AudioPlayerManager : MonoBehaviour
{
    private static AudioPlayerManager instance;

    private AudioSource audio;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);

        } else if (instance == this) 
        {
            return;
        } else 
        {
            Destroy(gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
        audio = GetComponent<AudioSource>();
        audio.Play();
        
    }


}
