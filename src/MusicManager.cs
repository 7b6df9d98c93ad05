/*
 * Plays the track list in order on one audio source; the first instance persists across scene
 * loads and later copies destroy themselves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MusicManager : MonoBehaviour {
    public AudioClip[] tracks;
    AudioSource audioSource;
    public static bool spawned;

    void Awake() {
        if (!spawned) {
            DontDestroyOnLoad(gameObject);
            spawned = true;
        } else {
            Destroy(gameObject);
        }
    }

    void Start() {
        audioSource = GetComponent<AudioSource>();

        StartCoroutine(PlayTracks());
    }

    IEnumerator PlayTracks() {
        for (int i = 0; i < tracks.Length; i++) {
            audioSource.clip = tracks[i];
            audioSource.Play();
            yield return new WaitForSeconds(tracks[i].length);
            // After the last track ends, a fresh coroutine starts a new pass, so the list loops
            // from track 0.
            if (i + 1 == tracks.Length) {
                StartCoroutine(PlayTracks());
            }
        }
    }
}
