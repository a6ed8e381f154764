/*
 * Runs a quiz round. Start builds the question pool from the selected topic strings, and each
 * frame counts the clock down, shows time and score, and feeds the hourglass. A correct answer
 * adds time up to the cap and a wrong one subtracts it; each then spawns the next QuestionUI
 * through GenerateQuestion. When time reaches zero it asks GameManager to move on, and the static
 * counters carry the score there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class QuestionManager : MonoBehaviour
{
    //time tracking
    public float time;
    public float maxTime;

    //displaying amount of correct questions
    public static int questionsCorrect;
    public static int totalQuestions;
    public GameObject questionObject;
    public TextMeshProUGUI timeText;
    public TextMeshProUGUI rightText;

    //modifications based on time
    public List<Question> questions;
    public List<Question> newQuestions;
    public GameObject timeHolder;
    public GameObject plusOne;

    //animated elements
    public ParticleSystem addTime;
    public GlassBreak glassBreak;
    public Animator animator;
    void Start()
    {
        if (GameManager.retry == true)
        {
            StartCoroutine(RetryBuffer());
        }
        for (int i = 0; i < 4; i++)
        {
            // With no topic toggled, every topic is loaded.
            if (GameManager.topics[i] || (GameManager.topics[0] == false && GameManager.topics[1] == false && GameManager.topics[2] == false && GameManager.topics[3] == false))
            {
                // Each record is six ';'-separated fields: the question, four answers and the
                // correct answer number. The question loses its first two characters and the other
                // fields their first one.
                String[] toSeperate = Topics.topics[i].Split(';');
                for (int j = 0; j < toSeperate.Length; j += 6)
                {
                    Question newQuestion = new Question
                    {
                        question = toSeperate[j].Substring(2, toSeperate[j].Length - 2),
                        answer1 = toSeperate[j + 1].Substring(1, toSeperate[j + 1].Length - 1),
                        answer2 = toSeperate[j + 2].Substring(1, toSeperate[j + 2].Length - 1),
                        answer3 = toSeperate[j + 3].Substring(1, toSeperate[j + 3].Length - 1),
                        answer4 = toSeperate[j + 4].Substring(1, toSeperate[j + 4].Length - 1),
                        correctAnswer = Int32.Parse(toSeperate[j + 5].Substring(1, toSeperate[j + 5].Length - 1))
                    };
                    questions.Add(newQuestion);
                }
            }
        }
        // questions stays the full pool, while newQuestions is the deck drawn from without
        // replacement.
        foreach (Question question in questions)
        {
            newQuestions.Add(question);
        }

        // Counters reset before the first question so QuestionUI numbers it 1.
        questionsCorrect = 0;
        totalQuestions = 0;
        GenerateQuestion();

        //extract static or stored values

        time = GameManager.startingTime;
        // The setting is in minutes; the clock runs in seconds.
        maxTime = GameManager.maxTime * 60;
    }

    void Update()
    {
        time -= Time.deltaTime;
        if (time < 0)
        {
            time = 0;
        }
        // Rounds to hundredths, so 12.347 shows as 12.35, but whole values lose their decimals,
        // hence the explicit 0.00 below.
        timeText.text = (Mathf.Round(time * 100) / 100).ToString();
        if (time == 0f)
        {
            timeText.text = "0.00";
        }
        rightText.text = String.Format("{0} / {1}", questionsCorrect, totalQuestions);

        //working transition to score screen when out of time

        if (time <= 0)
        {
            // Runs every frame while time stays at zero, setting the same trigger again.
            FindFirstObjectByType<GameManager>().TransitionToNext();
        }
        // Fraction of the cap used up: maxTime 120 and time 30 give 0.75.
        FindFirstObjectByType<Hourglass>().percentToEnd = (maxTime - time) / maxTime;
    }

    //generate a new random question from the pre-selected topics, ensuring there isn't a duplicate

    public void GenerateQuestion()
    {
        // Random.Range with ints excludes the upper bound, so every deck index can come up.
        int newQuestion = Random.Range(0, newQuestions.Count);

        GameObject questionInstance = Instantiate(questionObject);
        questionInstance.GetComponent<QuestionUI>().question = newQuestions[newQuestion];
        newQuestions.Remove(newQuestions[newQuestion]);
        // Refilled only when empty, so no question repeats until all have been shown, though the
        // last one can come first in the next pass.
        if (newQuestions.Count == 0)
        {
            foreach (Question question in questions)
            {
                newQuestions.Add(question);
            }
        }
    }

    //add time and let the player know

    public void QuestionCorrect()
    {
        if (time > 0f)
        {
            questionsCorrect++;
            totalQuestions++;
            time += GameManager.increment;

            addTime.Play();
            GameObject plusOneObject = Instantiate(plusOne, timeHolder.transform);
            plusOneObject.GetComponent<TextMeshProUGUI>().text = "+" + GameManager.increment.ToString();
            plusOneObject.GetComponent<Animator>().SetBool("correct", true);

            var collision = addTime.collision;
            var main = addTime.main;

            // When time is capped, particles bounce fast and keep their lifetime, unlike the
            // normal short, slow burst.
            if (time > maxTime)
            {
                time = maxTime;
                collision.bounce = 0.5f; collision.lifetimeLoss = 0; main.startSpeed = 100f;
            }
            else
            {
                collision.bounce = 0; collision.lifetimeLoss = 1; main.startSpeed = 25f;
            }
            GenerateQuestion();
        }
    }

    //takes away time and let the player know

    public void QuestionIncorrect()
    {
        if (time > 0f)
        {
            // Time can drop below zero here; Update clamps it on the next frame.
            totalQuestions++;
            time -= GameManager.decrement;

            glassBreak.StartUp();
            GameObject plusOneObject = Instantiate(plusOne, timeHolder.transform);
            plusOneObject.GetComponent<TextMeshProUGUI>().text = "X";
            plusOneObject.GetComponent<Animator>().SetBool("correct", false);
            GenerateQuestion();
        }
    }

    public IEnumerator DestroyAfterTime(GameObject obj, float time)
    {
        yield return new WaitForSeconds(time);
        Destroy(obj);
    }

    IEnumerator RetryBuffer()
    {
        yield return new WaitForSeconds(.5f);
        time += 2;
    }
}
