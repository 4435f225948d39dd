/*
 * Runs scene changes behind an animated transition. Each transition is a child object indexed by
 * its SceneTransitions value; only the active one is switched on, and its Animator receives the
 * RunStart and RunEnd triggers. Loading by scene name saves the transition in playerData, so the
 * next scene's Awake plays the closing half of the same one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoaderScript : MonoBehaviour
{
    public Animator transitionAnimator;

    protected LevelLoaderScript()
    { }
    public SceneTransitions activeTransition;
    public PlayerData playerData;
    public float transitionTime = 1f;
    public float timeAlive;
    private void Awake()
    {
        Debug.Log(playerData.transition.ToString());
        // A stored value of end means no transition was saved, so crossfade is used.
        if(playerData.transition == SceneTransitions.end)
        {
            SetTransition(SceneTransitions.crossfade); // default is the crossfade
        }
        else
        {
            SetTransition(playerData.transition);
        }
        // Plays the end half of the chosen transition as the scene starts.
        transitionAnimator.SetTrigger("RunEnd");
    }


    public void LoadNextLevel()
    {
        StartCoroutine(LoadLevel(SceneManager.GetActiveScene().buildIndex + 1));
        
    }

    /// <summary>
    /// The defaults, end and -1, keep the current transition and transition time.
    /// </summary>
    public void LoadSceneLevel(string sceneName, SceneTransitions transitionType = SceneTransitions.end, float transitionTime = -1f)
    {
        SetTransition(transitionType);
        SetTransitionTime(transitionTime);
        StartCoroutine(LoadLevel(sceneName));
    }

    public void SetTransition(SceneTransitions type)
    {
        Debug.Log("Current Transition: " + activeTransition.ToString());
        Debug.Log("Passed in: " + type.ToString());

        // doesn't change the current transition
        if(type == SceneTransitions.end)
        {
            return;
        }

        // The previous child is switched off first so only one transition is shown.
        if(activeTransition !=SceneTransitions.end)
        {// if the active transition is not end
            transform.GetChild((int)activeTransition).gameObject.SetActive(false);

        }

        activeTransition = type;
        GameObject toAdd = transform.GetChild((int)activeTransition).gameObject;
        toAdd.SetActive(true);
        transitionAnimator = toAdd.GetComponent<Animator>();
    }

    public void SetTransitionTime(float transitionTime)
    {
        if(transitionTime < 0)
        {
            Debug.Log("No Change to Transition Time");
            return;
        }
        this.transitionTime = transitionTime;
    }


     public void InSceneTransition()
    {
        SetTransition(SceneTransitions.circlewipe);
        
        StartCoroutine(PlayInSceneTransition());
    }


    /// <summary>
    /// Unlike the scene-name overload, this one does not save the transition to playerData.
    /// </summary>
    IEnumerator LoadLevel(int levelIndex)
    {
        
        transitionAnimator.SetTrigger("RunStart");
        yield return new WaitForSeconds(transitionTime);
        SceneManager.LoadScene(levelIndex);
        
    }

    IEnumerator LoadLevel(string sceneName)
    {
        playerData.transition = activeTransition;
        Debug.Log("Running Start");
        transitionAnimator.SetTrigger("RunStart");
        yield return new WaitForSeconds(transitionTime);
        SceneManager.LoadScene(sceneName);       
    }

    /// <summary>
    /// Plays both halves in place with no scene load in between.
    /// </summary>
    IEnumerator PlayInSceneTransition()
    {
        transitionAnimator.SetTrigger("RunStart");
        yield return new WaitForSeconds(transitionTime);
        transitionAnimator.SetTrigger("RunEnd");
    }
}
