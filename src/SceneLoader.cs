/*
 * Loads a scene by name in a coroutine. It waits out any delay over 0.1 seconds, starts the
 * loading transition, replaces the open scenes and calls onCompleted once the load is done.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : Singleton<SceneLoader>
{
    public Loading loading;
    private AsyncOperation m_Async;
    IEnumerator LoadLevel(string sceneName, float delay = 0f, Action onCompleted = null)
    {
        // Delays of 0.1 seconds or less are skipped entirely.
        if (delay > 0.1f)
        {
            yield return new WaitForSeconds(delay);
        }

        loading.FadeIn();

        m_Async = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Single);

        while (!m_Async.isDone)
        {
            yield return null;
        }
        if (onCompleted != null)
            onCompleted();

        yield return 0;
    }

    public void LoadScene(string sceneName, float delay = 0f, Action onCompleted = null)
    {
        StartCoroutine(LoadLevel(sceneName, delay, onCompleted));
    }
}
