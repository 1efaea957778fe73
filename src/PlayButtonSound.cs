/*
 * Plays clip once on btnSource without stopping sounds already playing.
 */
using UnityEngine;

public class PlayButtonSound : MonoBehaviour
{
    public AudioSource btnSource;
    public AudioClip clip;
    public void PlaySound()
    {
        btnSource.PlayOneShot(clip);
    }
	
}
