/*
 * Keeps one shared instance, set by whichever Start runs first, that plays the food and collision
 * clips as one-shots through the AudioSource on the same object.
 */
using UnityEngine;

public class AudioScript : MonoBehaviour
{

    public static AudioScript _instance;
    private AudioSource audioSource;

    public AudioClip foodSound;
    public AudioClip CollisonSound;

    void Start()
    {

        if (!_instance)
        {
            _instance = this;
        }
        if (!audioSource)
        {
            audioSource = GetComponent<AudioSource>();
        }
    }
    void Update()
    {

    }
    public void PlayFoodSound()
    {
        audioSource.PlayOneShot(foodSound);
    }
    public void PlayCollisonSound()
    {
        audioSource.PlayOneShot(CollisonSound);
    }
}
