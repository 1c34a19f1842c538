/*
 * Stores the name of the last trigger tagged "blocks" that this piece entered, and plays the
 * safe-house sound when that name contains "Safe House".
 */
using UnityEngine;

public class BluePlayerIII_Script : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance writes the same field; the latest trigger entered by any of them
    /// wins.
    /// </summary>
    public static string bluePlayerIII_ColName;

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "blocks")
        {
            bluePlayerIII_ColName = col.gameObject.name;

            if (col.gameObject.name.Contains("Safe House"))
            {
                SoundManagerScript.safeHouseAudioSource.Play();
            }
        }
    }

    void Start()
    {
        bluePlayerIII_ColName = "none";
    }
}
