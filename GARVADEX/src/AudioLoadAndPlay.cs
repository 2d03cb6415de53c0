using UnityEngine;

/// <summary>
/// Plays the lesson's clips from Resources on its AudioSource and sits the speaking figure down
/// when the clip ends.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AudioLoadAndPlay : MonoBehaviour
{
    /// <summary>
    /// The player that woke last.
    /// </summary>
    public static AudioLoadAndPlay instance;

    private AudioSource audioSource;
    private Animator animator;
    private bool wasPlaying;

    void Awake()
    {
        instance = this;
        audioSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Loads the clip name from Resources and plays it in place of any clip playing.
    /// </summary>
    public void ResLoad(string name)
    {
        AudioClip clip = Resources.Load<AudioClip>(name);
        if (clip == null)
        {
            Debug.LogError("找不到音频: " + name);
            return;
        }
        audioSource.clip = clip;
        audioSource.Play();
        // Set here, so a clip that ends before the next Update still counts as played.
        wasPlaying = true;
    }

    /// <summary>
    /// The figure to sit down when the playing clip ends.
    /// </summary>
    public void SetAnimator(Animator animator)
    {
        this.animator = animator;
    }

    void Update()
    {
        bool playing = audioSource.isPlaying;
        if (wasPlaying && !playing && animator != null)
        {
            animator.SetBool("StandUp", false);
            animator.SetBool("SitDown", true);
            animator = null;
        }
        wasPlaying = playing;
    }
}
