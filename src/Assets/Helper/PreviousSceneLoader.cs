/*
 * Keeps a stack of scene names so a back action can reopen earlier scenes. Awake records the
 * starting scene and deactivates the object, AddCurrentSceneToLoadedScenes pushes the active
 * scene, and LoadPreviousScene pops and loads the newest name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
namespace Assets.Helper
{
    public class PreviousSceneLoader : MonoBehaviour
    {
        List<string> previousScenes = new List<string>();

        void Awake()
        {
            this.previousScenes.Add(SceneManager.GetActiveScene().name);
            this.gameObject.SetActive(false);
        }

        public void AddCurrentSceneToLoadedScenes()
        {
            previousScenes.Add(SceneManager.GetActiveScene().name);
        }

        /// <summary>
        /// Loads the last scene added, and takes it off the list.
        /// </summary>
        public void LoadPreviousScene()
        {
            string currentSceneName = string.Empty;
            // Above one entry, the newest name is popped and loaded. The first entry is loaded but
            // never removed, so the list never empties, and the object is then deactivated.
            if (previousScenes.Count > 1)
            {
                currentSceneName = previousScenes[previousScenes.Count - 1];
                previousScenes.RemoveAt(previousScenes.Count - 1);
                SceneManager.LoadScene(currentSceneName);
            }
            else
            {
                currentSceneName = previousScenes[0];
                SceneManager.LoadScene(currentSceneName);
                this.gameObject.SetActive(false);
            }
        }
    }
}
