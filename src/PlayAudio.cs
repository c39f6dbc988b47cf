/*
 * Layers ambient audio around the object's water state. Start adds three looping AudioSources
 * (over-water, seagull and underwater) that all begin playing, and entering Water- or Sky-tagged
 * triggers switches which of them is audible by setting their volumes. While inWater is set,
 * Update randomly plays bubble one-shots through the object's existing AudioSource with varied
 * pitch, volume and pan. Until the first trigger, the underwater loop plays at its default volume
 * alongside the over-water loop.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayAudio : MonoBehaviour
{
    private AudioSource audioSource;

    private AudioSource overWaterAudioSource;
    private AudioSource seagullAudioSource;
    private AudioSource underWaterAudioSource;

    public AudioClip overWaterAmbience;
    public AudioClip underWaterAmbience;
    public AudioClip seagullAmbience;

    public List<AudioClip> intoWaterSounds;

    public List<AudioClip> outOfWaterSounds;

    public List<AudioClip> bubbleSounds;

    public float bubbleSpawnProbability;
    public float seagullAmbienceVolume;

    private bool inWater;

    // Start is called before the first frame update
    void Start()
    {
        // An AudioSource must already be on the object; the loops are added as separate components
        // so their volumes can change independently of the one-shots.
        audioSource = GetComponent<AudioSource>();

        overWaterAudioSource = gameObject.AddComponent<AudioSource>();
        overWaterAudioSource.clip = overWaterAmbience;
        overWaterAudioSource.playOnAwake = true;
        overWaterAudioSource.loop = true;
        overWaterAudioSource.Play();

        seagullAudioSource = gameObject.AddComponent<AudioSource>();
        seagullAudioSource.clip = seagullAmbience;
        seagullAudioSource.playOnAwake = true;
        seagullAudioSource.volume = seagullAmbienceVolume;
        seagullAudioSource.loop = true;
        seagullAudioSource.Play();

        underWaterAudioSource = gameObject.AddComponent<AudioSource>();
        underWaterAudioSource.clip = underWaterAmbience;
        underWaterAudioSource.playOnAwake = true;
        underWaterAudioSource.loop = true;
        underWaterAudioSource.Play();
    }

    // Update is called once per frame
    void Update()
    {
        // Random.value exceeds 1 - p about p of the time, so a bubbleSpawnProbability of 0.02
        // gives roughly one bubble every 50 frames under water.
        if (inWater && Random.value > 1 - bubbleSpawnProbability)
        {
            // Play bubble sounds
            int i = Random.Range(0, bubbleSounds.Count);
            // These randomized settings stay on audioSource, so the splash sounds in
            // OnTriggerEnter2D also play with the last bubble's pitch and pan.
            audioSource.pitch = Random.Range(0.8f, 1.2f);
            audioSource.volume = Random.Range(0.7f, 1f);
            audioSource.panStereo = Random.Range(-1.0f, 1.0f);
            audioSource.PlayOneShot(bubbleSounds[i]);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Water"))
        {
            // start of water
            int i = Random.Range(0, intoWaterSounds.Count);
            audioSource.PlayOneShot(intoWaterSounds[i]);

            overWaterAudioSource.volume = 0;
            seagullAudioSource.volume = 0;
            underWaterAudioSource.volume = 1;
            inWater = true;
        } else if (other.gameObject.CompareTag("Sky"))
        {
            // end of water
            int i = Random.Range(0, outOfWaterSounds.Count);
            audioSource.PlayOneShot(outOfWaterSounds[i]);

            // Volumes switch instantly rather than fading, and the seagull loop returns to
            // seagullAmbienceVolume instead of full volume.
            overWaterAudioSource.volume = 1;
            seagullAudioSource.volume = seagullAmbienceVolume;
            underWaterAudioSource.volume = 0;

            inWater = false;
        }
    }
}
