/*
 * Plays a random clip from sounds on this object's AudioSource. The first clip plays five seconds
 * after Start, and then at repeating random intervals.
 */
using UnityEngine;

public class ZombieSound : MonoBehaviour
{

    AudioSource m_audio;

    public AudioClip[] sounds;

    // Use this for initialization
    void Start()
    {

        m_audio = GetComponent<AudioSource>();


        cf_Timer.In(5, PlayRandomSound);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void PlayRandomSound()
    {
        if (m_audio == null)
            return;

        // The index drawn here is 0 to 10, whatever the array length is.
        m_audio.clip = sounds[UnityEngine.Random.Range(0, 11)];
        m_audio.Play();



        // The int overload of Random.Range gives a 3 or 4 second delay before the method schedules
        // itself again.
        cf_Timer.In(UnityEngine.Random.Range(3, 5), PlayRandomSound);
    }
}
