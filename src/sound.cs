/*
 * Plays this object's AudioSource, which is found once in Start.
 */
using UnityEngine;

public class sound : MonoBehaviour
{
    private AudioSource AS;
    void Start()
    {
        AS = GetComponent<AudioSource>();
    }

    public void Sound()
    {
        AS.Play();
    }
}
