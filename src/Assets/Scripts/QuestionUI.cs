/*
 * Question holds one parsed question with its correct answer number. QuestionUI shows it on a
 * canvas tied to the main camera and reports the chosen answer to QuestionManager. Buttons lock on
 * the first choice and unlock through spamStop, while DestroyQuestion removes the object.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class Question{
    public string question;
    public string answer1;
    public string answer2;
    public string answer3;
    public string answer4;
    public int correctAnswer;

}

public class QuestionUI : MonoBehaviour
{
    public TextMeshProUGUI numberText;
    public TextMeshProUGUI questionText;
    public TextMeshProUGUI answer1Text;
    public TextMeshProUGUI answer2Text;
    public TextMeshProUGUI answer3Text;
    public TextMeshProUGUI answer4Text;
    public Button[] buttons = new Button[4];
    public Question question;
    private QuestionManager questionManager;
    private Animator anim;

    void Start()
    {
        questionManager = FindFirstObjectByType<QuestionManager>();
        anim = GetComponent<Animator>();
        GetComponent<Canvas>().worldCamera = Camera.main;
        // QuestionManager assigns question right after instantiating, before this Start runs.
        // totalQuestions counts answered questions, so the current one is that plus one.
        numberText.text = string.Format("Question {0}:", QuestionManager.totalQuestions + 1);

        questionText.text = question.question;
        answer1Text.text = question.answer1;
        answer2Text.text = question.answer2;
        answer3Text.text = question.answer3;
        answer4Text.text = question.answer4;
    }

    //when an answer is reported, stop all buttons from doing things until animation is done
    public void ReportQuestionResult(int choice)
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].interactable = false;
        }
        // choice is compared directly with correctAnswer, so buttons must pass the same numbering
        // the topic data uses.
        if (choice == question.correctAnswer)
        {
            questionManager.QuestionCorrect();
        }
        else questionManager.QuestionIncorrect();
        
        anim.SetTrigger("out");
    }

    //referenced in animation

    public void DestroyQuestion()
    {
        Destroy(this.gameObject);
    }

    public void spamStop()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].interactable = true;
        }
    }
}
