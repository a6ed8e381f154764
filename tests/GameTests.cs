// The game's jobs, played through the player's scenes and commands.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// the game keeps static state
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a new instance from xUnit, so the constructor's Player.Begin starts every test
/// from the main menu with a fresh output.
/// </summary>
public class GameTests
{
    StringWriter output = new StringWriter();

    public GameTests()
    {
        Player.Begin(output);
    }

    /// <summary>
    /// Clears the shared writer before running the lines, so the returned text holds only what
    /// these commands printed, in order.
    /// </summary>
    string Do(params string[] lines)
    {
        output.GetStringBuilder().Clear();
        foreach (string line in lines)
        {
            Player.Command(line, output);
        }
        return output.ToString();
    }

    /// <summary>
    /// FindFirstObjectByType scans active objects and returns null if none matches, so this and
    /// Current work only while the quiz is open.
    /// </summary>
    static QuestionManager Manager()
    {
        return Object.FindFirstObjectByType<QuestionManager>();
    }

    static Question Current()
    {
        return Object.FindFirstObjectByType<QuestionUI>().question;
    }

    [Fact]
    public void SettingsOpensAndBackReturns_WhileHourglassAndClockTurn()
    {
        ClockMove clock = Object.FindFirstObjectByType<ClockMove>();
        Hourglass hourglass = Object.FindFirstObjectByType<Hourglass>();
        Assert.Equal(0, clock.transform.localScale.x);

        // The settings screen shows the default IT of 30, hides the menu's [Start], scales the
        // clock up to 1 and has already turned the minute hand.
        string settings = Do("click Settings");
        Assert.Contains("IT: 30", settings);
        Assert.DoesNotContain("[Start]", settings);
        Assert.Equal(1, clock.transform.localScale.x);
        Assert.NotEqual(0, clock.minuteHand.rotation.eulerAngles.z);

        string menu = Do("click Back");
        Assert.Contains("[Start]", menu);
        Assert.DoesNotContain("IT:", menu);
        Assert.Equal(0, clock.transform.localScale.x);

        // Mid-flip, 7.5 s on, the hourglass is tilted between 1 and 179 degrees with its particles
        // off; 1.5 s later it is upright at 0 and the particles are back on.
        Assert.InRange(hourglass.percentToEnd, 0.2f, 0.4f);
        Do("wait 7.5");
        Assert.InRange(hourglass.transform.rotation.eulerAngles.z, 1, 179);
        Assert.False(hourglass.particles.activeSelf);
        Do("wait 1.5");
        Assert.Equal(0, hourglass.transform.rotation.eulerAngles.z);
        Assert.InRange(hourglass.percentToEnd, 0.01f, 0.2f);
        Assert.True(hourglass.particles.activeSelf);
    }

    [Fact]
    public void NonDigitIsRefusedAndMultipliersFollowTheFields()
    {
        Do("click Settings");
        // A refused value leaves the field at its last good text, 3, and names the reason.
        string refused = Do("type GT 3a");
        Assert.Contains("GT: 3", refused);
        Assert.Contains("SpecialCase: Digits only", refused);

        // Lowering GT from 3 to 1 raises GainMult to 2.00x, while StartMult stays at 1.00x for the
        // unchanged IT of 30.
        string changed = Do("type GT 1");
        Assert.DoesNotContain("SpecialCase", changed);
        Assert.Contains("GainMult:  2.00x", changed);
        Assert.Contains("StartMult:  1.00x", changed);

        // while a field is typed in its text can be empty or a sign
        TextWriter standardError = System.Console.Error;
        // Setting the text directly skips the type command; anything the game writes to standard
        // error while the field holds only a sign lands here and must stay empty.
        StringWriter errors = new StringWriter();
        System.Console.SetError(errors);
        Object.FindFirstObjectByType<GameManager>().startingTimeField.text = "-";
        Assert.Contains("StartMult:  1.00x", Do("wait 1"));
        System.Console.SetError(standardError);
        Assert.Equal("", errors.ToString());
    }

    [Fact]
    public void CheckInputRefusesNoTimeAndStartingTimeOverMax()
    {
        Do("click Settings");
        // MT 0 is refused and the field keeps 2.
        string noTime = Do("type MT 0");
        Assert.Contains("MT: 2", noTime);
        Assert.Contains("NoTime: The time can't be 0", noTime);

        // Only one reason is shown: 121 breaks the max, so NoTime does not appear.
        string overMax = Do("type IT 121");
        Assert.Contains("IT: 30", overMax);
        Assert.Contains("Min>Max", overMax);
        Assert.DoesNotContain("NoTime", overMax);

        Do("type IT 100");
        string maxUnder = Do("type MT 1");
        Assert.Contains("IT: 100", maxUnder);
        Assert.Contains("MT: 2", maxUnder);
        Assert.Contains("Min>Max", maxUnder);

        // Emptying MT still leaves 2 shown and in force, so IT 60 passes the max check; an empty
        // IT likewise keeps 60.
        string emptied = Do("type MT", "type IT 60");
        Assert.Contains("MT: 2", emptied);
        Assert.Contains("IT: 60", emptied);
        Assert.DoesNotContain("Min>Max", emptied);
        Assert.Contains("IT: 60", Do("type IT"));

        // With GT emptied, the game still runs with an increment of 3.
        Do("type GT", "click Back");
        Assert.Contains("== Quiz ==", Do("click Start"));
        Assert.Equal(3, GameManager.increment);
    }

    [Fact]
    public void OnlyTickedTopicsComeAndNoneTickedMeansAll()
    {
        Do("click Settings", "click Topic2", "click Back", "click Start");
        Assert.Equal(25, Manager().questions.Count);
        // Ticking Topic2 limits the quiz to the 25 questions in Topics.topics[1].
        Assert.All(Manager().questions, question => Assert.Contains(question.question, Topics.topics[1]));

        // Begin again restarts on the menu with no topic ticked, which gives all 100 questions.
        Player.Begin(output);
        Do("click Start");
        Assert.Equal(100, Manager().questions.Count);
    }

    [Fact]
    public void StartOpensTheQuiz()
    {
        string quiz = Do("click Start");
        Assert.Contains("== Quiz ==", quiz);
        Assert.Contains("Time: 29.5", quiz);
        Assert.Contains("Number: Question 1:", quiz);
        Assert.Contains("Question: " + Current().question, quiz);
        Assert.Contains("[4]\nAnswer4: " + Current().answer4, quiz);
        Assert.Contains("Right: 0 / 0", quiz);
    }

    [Fact]
    public void EveryQuestionIsReadWhole()
    {
        Do("click Start");
        List<string> questions = Manager().questions.Select(question => question.question).ToList();
        Assert.Contains("In computer networking, what does the acronym TCP/IP stand for?", questions);
        Assert.Contains("What is the purpose of a firewall in computer security?", questions);
        Assert.All(questions, question => Assert.True(char.IsUpper(question[0]), question));
    }

    [Fact]
    public void RightAnswerAddsTimeUpToMaxAndNoQuestionRepeats()
    {
        Do("click Settings", "type IT 119", "click Topic3", "click Back", "click Start");
        // The set starts with question 1; the loop adds questions 2 to 25 before each click, so 25
        // entries mean no repeat among Topic3's 25.
        HashSet<string> seen = new HashSet<string> { Current().question };
        string screen = Do("click " + Current().correctAnswer);
        Assert.Contains("PlusOne(Clone): +3", screen);
        Assert.Contains("Right: 1 / 1", screen);
        Assert.Contains("Question 2:", screen);
        // Although 3 s were gained, the time stays within 0.1 s of 119 rather than rising towards
        // 122.
        Assert.InRange(Manager().time, 118.9f, 119.1f);

        for (int i = 0; i < 24; i++)
        {
            seen.Add(Current().question);
            Do("click " + Current().correctAnswer);
        }
        Assert.Equal(25, seen.Count);
        Assert.Contains("Right: 26 / 26", Do("click " + Current().correctAnswer));
    }

    [Fact]
    public void WrongAnswerTakesTimeAndCracksTheGlassFor3Seconds()
    {
        Do("click Start");
        float before = Manager().time;
        // correctAnswer % 4 + 1 always names another answer: 1, 2, 3 and 4 become 2, 3, 4 and 1.
        string screen = Do("click " + (Current().correctAnswer % 4 + 1));
        Assert.Contains("PlusOne(Clone): X", screen);
        Assert.Contains("Right: 0 / 1", screen);
        Assert.InRange(Manager().time, before - 3.1f, before - 2.9f);
        // GameObject.Find sees only active objects, so a null after the wait means the crack is
        // gone or inactive, and the sand has lost its ParticleSystem.
        Assert.NotNull(GameObject.Find("Crack(Clone)"));
        Assert.True(GameObject.Find("Sand(Clone)").GetComponent<ParticleSystem>().isPlaying);

        Do("wait 3");
        Assert.Null(GameObject.Find("Crack(Clone)"));
        Assert.Null(GameObject.Find("Sand(Clone)").GetComponent<ParticleSystem>());
    }

    // 2 answered x 100 x (1/2)^2 x 30/15 x (-4 x 1/2 + 4) x (0.7500188 x (4/2)^2 + 0.25) x (-8 x 1/1.28555554 + 8) = 1155
    [Fact]
    public void ResultsShowTheScoreWhenTimeRunsOut()
    {
        // The 15 s start, with 1 s gained and 4 s lost, leaves at most 12 s, which the 14 s wait
        // outlasts.
        Do("click Settings", "type IT 15", "type GT 1", "type LT 4", "type MT 1", "click Back", "click Start");
        Do("click " + Current().correctAnswer);
        Do("click " + (Current().correctAnswer % 4 + 1));
        string results = Do("wait 14");
        Assert.Contains("Answered: 2\nCorrect: 1\nStartingTime: 15\nGain: +1s\nLoss: -4s\nMaxTime: 1\n", results);
        Assert.Contains("AnsweredMult: 2 x 100\nCorrectMult: 50.00<sup>2</sup>%\nStartMult: 2.00x\nGainMult: 2.00x\nLossMult: 3.25x\nMaxMult: 1.78x\n", results);
        Assert.Contains("Total: 1155 points", results);
    }

    [Fact]
    public void NoAnswersScoreNothing()
    {
        // A one-second quiz with no answers ends within the 2 s wait.
        string results = Do("click Settings", "type IT 1", "click Back", "click Start", "wait 2");
        Assert.Contains("Answered: 0", results);
        Assert.Contains("CorrectMult: .00<sup>2</sup>%", results);
        Assert.Contains("Total: 0 points", results);
    }

    [Fact]
    public void RetryPlaysAgainMenuGoesBackQuitEnds()
    {
        // The 5 s start plus 3 s for the right answer runs out within the 8 s wait, reaching the
        // results screen.
        Do("click Settings", "type IT 5", "click Back", "click Start");
        Do("click " + Current().correctAnswer, "wait 8");
        string retry = Do("click Retry", "wait 1");
        Assert.Contains("== Quiz ==", retry);
        Assert.Contains("Right: 0 / 0", retry);
        Assert.Contains("Time: 5.5", retry);

        Assert.Contains("StartingTime: 5", Do("wait 7"));
        Assert.Contains("[Settings]", Do("click Menu"));

        StringWriter played = new StringWriter();
        // A 31 s wait outlasts the default 30 s; after Quit the Retry line adds nothing, so the
        // output still ends with the results screen's [Quit].
        Player.Run(new StringReader("click Start\nwait 31\nclick Quit\nclick Retry\n"), played);
        Assert.EndsWith("[Quit]\n", played.ToString());
        Assert.True(Application.hasQuit);
    }
}
