using UnityEngine;

/// <summary>
/// Holds the game's sounds for every scene. The scene gives it one AudioSource for each, and the
/// other scripts play them through the static fields.
/// </summary>
public class SoundManagerScript : MonoBehaviour
{
    public static AudioSource buttonAudioSource, dashboardAudioSource, safeHouseAudioSource;
    public AudioSource buttonAudio, dashboardAudio, safeHouseAudio;

    void Awake()
    {
        // Kept across scene loads with its sounds, since every scene plays them.
        DontDestroyOnLoad(gameObject);
        DontDestroyOnLoad(buttonAudio);
        DontDestroyOnLoad(dashboardAudio);
        DontDestroyOnLoad(safeHouseAudio);
        buttonAudioSource = buttonAudio;
        dashboardAudioSource = dashboardAudio;
        safeHouseAudioSource = safeHouseAudio;
    }
}
