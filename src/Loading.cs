/*
 * Runs inside the additively loaded Loading scene. It reads the active scene's build index and
 * loads the other of scenes 0 and 1 in the background, holding activation back for a fixed delay:
 * 5 s when leaving scene 0 and 2 s when leaving scene 1. For any other index it loads nothing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {

   
    private void Start() { StartCoroutine(ienumLoadScene(SceneManager.GetActiveScene().buildIndex)); }
    
    private IEnumerator ienumLoadScene(int ActiveSceneIndex) {
        
       if (ActiveSceneIndex == 0) {
            AsyncOperation loadOperation = SceneManager.LoadSceneAsync(1);
            loadOperation.allowSceneActivation = false;
            yield return new WaitForSeconds(5f);
            loadOperation.allowSceneActivation = true;
            yield break;
        }else if(ActiveSceneIndex == 1) {
            AsyncOperation loadOperation = SceneManager.LoadSceneAsync(0);
            loadOperation.allowSceneActivation = false;
            yield return new WaitForSeconds(2f);
            loadOperation.allowSceneActivation = true;
            yield break;
        }
    }
}
