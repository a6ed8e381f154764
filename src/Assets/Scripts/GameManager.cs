/*
 * Holds the quiz settings in static fields that survive scene loads, copies them from the settings
 * inputs and toggles, and drives scene changes through an Animator. Button handlers record a
 * target build index and set a trigger. The animation can then call the private methods by name to
 * swap canvases and finally load the scene or quit. A static retry flag carries a rewind request
 * into the Quiz scene.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    //Values to talk with QuestionManager.

    public static float startingTime;
    public static float increment;
    public static float decrement;
    public static float maxTime;
    public static bool retry;

    //input fields for the settings

    public TMP_InputField startingTimeField;
    public TMP_InputField incrementField;
    public TMP_InputField decrementField;
    public TMP_InputField maxTimeField;

    //topic selector

    public static bool[] topics = new bool[4];
    public UnityEngine.UI.Toggle topic1Toggle;
    public UnityEngine.UI.Toggle topic2Toggle;
    public UnityEngine.UI.Toggle topic3Toggle;
    public UnityEngine.UI.Toggle topic4Toggle;

    //animator stuff

    static int targetBuildIndex;
   
    public Animator animator;
    AnimatorStateInfo animState;

    //have mobile builds run at 60 frames per second.

    private void Awake()
    {
        if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.targetFrameRate = 60;
        }
    }

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        //a dumb way of getting the animator to change a state and return to a certain point but it works

        animState = animator.GetCurrentAnimatorStateInfo(0);

        // The flag is cleared only once the Quiz scene is active, so it survives the scene load
        // started by TransitionToLast; QuestionManager also reads it at start.
        if (retry == true)
        {
            if (SceneManager.GetActiveScene().name == "Quiz")
            {
                retry = false;
                StartCoroutine(Retry());
            }
        }
    }

    //a bunch of functions for certain button clicks for animations

    public void TransitionToNext()
    {
        // Wraps over three scenes: from build index 2 the next is 0.
        targetBuildIndex = (SceneManager.GetActiveScene().buildIndex + 1) % 3;
        animator.SetTrigger("next");
    }

    public void TransitionToLast()
    {
        targetBuildIndex = (SceneManager.GetActiveScene().buildIndex - 1) % 3;
        animator.SetTrigger("Rewind");
        retry = true;
    }

    public void TransitionToQuit()
    {
        // -1 is the value ToNext reads as quit.
        targetBuildIndex = -1;
        animator.SetTrigger("next");
    }

    /// <summary>
    /// Private and not called in this class; Unity can invoke such methods by name, for example
    /// from animation events.
    /// </summary>
    void ToSettings()
    {
        animator.SetBool("InSettings", true);
    }

    void ToMenu()
    {
        animator.SetBool("InSettings", false);
    }

    void ToNext()
    {
        if (targetBuildIndex == -1)
        {
            Application.Quit();
        }
        else SceneManager.LoadScene(targetBuildIndex);
    }

    public void UpdateValues()
    {
        // float.Parse throws on empty or non-numeric text, so the fields must hold numbers when
        // this runs.
        startingTime = float.Parse(startingTimeField.text);
        increment = float.Parse(incrementField.text);
        decrement = float.Parse(decrementField.text);
        maxTime = float.Parse(maxTimeField.text);

        topics[0] = topic1Toggle.isOn;
        topics[1] = topic2Toggle.isOn;
        topics[2] = topic3Toggle.isOn;
        topics[3] = topic4Toggle.isOn;
    }

    void CanvasSwitch()
    {
        // Shows the canvas group matching the InSettings bool and hides the other by both alpha
        // and interactable, so hidden buttons take no input.
        if (animator.GetBool("InSettings"))
        {
            GameObject.Find("Settings").GetComponent<CanvasGroup>().interactable = true;
            GameObject.Find("Settings").GetComponent<CanvasGroup>().alpha = 1;

            GameObject.Find("Menu").GetComponent<CanvasGroup>().interactable = false;
            GameObject.Find("Menu").GetComponent<CanvasGroup>().alpha = 0;
        }
        else
        {
            GameObject.Find("Menu").GetComponent<CanvasGroup>().interactable = true;
            GameObject.Find("Menu").GetComponent<CanvasGroup>().alpha = 1;

            GameObject.Find("Settings").GetComponent<CanvasGroup>().interactable = false;
            GameObject.Find("Settings").GetComponent<CanvasGroup>().alpha = 0;
        }
    }
    
    IEnumerator Retry()
    {
        // Starts the Rewind state partway through its clip, then waits on animState, which Update
        // refreshes every frame, until the clip is nearly done before firing EmergencyStop.
        animator.Play("Rewind", -1, 0.50333333f);
        yield return new WaitUntil(() => animState.normalizedTime >= .99f);
        animator.SetTrigger("EmergencyStop");
    }
}
