// The game's three scenes, built in code from its real classes in place of Unity's scene files.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside SceneManager.LoadPending after the roots are cleared; every new
/// GameObject joins the roots, so creation order here is the hierarchy order that printing, command
/// lookup and GameObject.Find follow.
/// </summary>
public static class Scenes
{
    public static void Menu()
    {
        GameManager gameManager = Manager();
        // the Settings canvas comes first, so that GameObject.Find("Settings") finds it before the Menu's button
        Transform settings = Make("Settings", null);
        // Alpha 0 makes Player.Shown hide the whole Settings canvas, so its fields and toggles are
        // neither printed nor found by commands until that alpha changes.
        CanvasGroup settingsGroup = settings.gameObject.AddComponent<CanvasGroup>();
        settingsGroup.alpha = 0;
        settingsGroup.interactable = false;
        CheckInput check = Add<CheckInput>("CheckInput", settings);
        // The GameManager and CheckInput hold the same TMP_InputField. The last argument adds the
        // NoTime and Min>Max messages, which only IT and MT get.
        gameManager.startingTimeField = check.initial = Field("IT", "30", settings, check, true);
        gameManager.incrementField = check.gain = Field("GT", "3", settings, check, false);
        gameManager.decrementField = check.loss = Field("LT", "2", settings, check, false);
        gameManager.maxTimeField = check.max = Field("MT", "2", settings, check, true);
        // The toggles start off, since Toggle.isOn is false by default.
        gameManager.topic1Toggle = Topic("Topic1", "Computer Science", settings);
        gameManager.topic2Toggle = Topic("Topic2", "General History", settings);
        gameManager.topic3Toggle = Topic("Topic3", "Sports", settings);
        gameManager.topic4Toggle = Topic("Topic4", "General Knowledge", settings);
        // ShowMult gets the GameManager and four empty labels under its own object.
        ShowMult mult = Add<ShowMult>("Multipliers", settings);
        mult.gameM = gameManager;
        mult.startMult = Text("StartMult", mult.transform, "");
        mult.gainMult = Text("GainMult", mult.transform, "");
        mult.loseMult = Text("LossMult", mult.transform, "");
        mult.maxMult = Text("MaxMult", mult.transform, "");
        ClockMove clock = Add<ClockMove>("Clock", Make("ClockFace", settings));
        clock.minuteHand = Make("MinuteHand", clock.transform);
        clock.hourHand = Make("HourHand", clock.transform);
        // SetTrigger plays the Menu state. The events set in Manager then send ToMenu on the next
        // frame and CanvasSwitch about half a second later, so "wait 1" covers both.
        Click("Back", settings, () => gameManager.animator.SetTrigger("Menu"));

        Transform menu = Make("Menu", null);
        // A CanvasGroup at its default alpha of 1, so the Menu shows from the start.
        menu.gameObject.AddComponent<CanvasGroup>();
        Click("Start", menu, () =>
        {
            gameManager.UpdateValues();
            gameManager.TransitionToNext();
        });
        Click("Settings", menu, () => gameManager.animator.SetTrigger("Settings"));
        Click("Quit", menu, gameManager.TransitionToQuit);
        // Loading a scene clears every root, so Menu and Quiz each build their own Hourglass.
        MakeHourglass();
    }

    public static void Quiz()
    {
        // Each scene load clears the roots, so the Quiz builds its own GameManager object too,
        // though it keeps no reference to it.
        Manager();
        QuestionManager questionManager = Add<QuestionManager>("QuestionManager", null);
        questionManager.questions = new List<Question>();
        questionManager.newQuestions = new List<Question>();
        questionManager.timeText = Text("Time", questionManager.transform, "");
        questionManager.rightText = Text("Right", questionManager.transform, "");
        questionManager.timeHolder = Make("TimeHolder", questionManager.transform).gameObject;
        questionManager.addTime = Add<ParticleSystem>("AddTime", questionManager.transform);
        // Prefabs stay out of the scene; each Instantiate runs QuestionPrefab again, so every copy
        // gets its own buttons, texts and closures.
        questionManager.questionObject = GameObject.Prefab("Question", QuestionPrefab);
        questionManager.plusOne = GameObject.Prefab("PlusOne", plusOne =>
        {
            plusOne.AddComponent<TextMeshProUGUI>();
            plusOne.AddComponent<Animator>();
        });

        GlassBreak glassBreak = Add<GlassBreak>("GlassBreak", null);
        glassBreak.line = GameObject.Prefab("Crack", crack => { });
        glassBreak.finderPrefab = GameObject.Prefab("Finder", finder => finder.AddComponent<EdgeDetector>());
        // GlassBreak sits at the origin and positions add the parent's, so MaxY and MinY end up at
        // world y 2 and -2.
        glassBreak.maxY = Make("MaxY", glassBreak.transform);
        glassBreak.maxY.localPosition = new Vector2(0, 2);
        glassBreak.minY = Make("MinY", glassBreak.transform);
        glassBreak.minY.localPosition = new Vector2(0, -2);
        // The Sand prefab's ParticleSystem is kept; instantiating a component returns the copy's
        // component of the same type.
        glassBreak.sandy = GameObject.Prefab("Sand", sand => sand.AddComponent<ParticleSystem>()).GetComponent<ParticleSystem>();
        questionManager.glassBreak = glassBreak;
        MakeHourglass();
    }

    public static void Results()
    {
        GameManager gameManager = Manager();
        Results results = Add<Results>("Results", null);
        Transform parent = results.transform;
        results.questionsAnsweredDisplayer = Text("Answered", parent, "");
        results.correctDisplayer = Text("Correct", parent, "");
        results.startingTimeDisplayer = Text("StartingTime", parent, "");
        results.incrementDisplayer = Text("Gain", parent, "");
        results.decrementDisplayer = Text("Loss", parent, "");
        results.maxDisplayer = Text("MaxTime", parent, "");
        results.questionsAnsweredMultiplierDisplayer = Text("AnsweredMult", parent, "");
        results.correctMultiplierDisplayer = Text("CorrectMult", parent, "");
        results.startingTimeMultiplierDisplayer = Text("StartMult", parent, "");
        results.incrementMultiplierDisplayer = Text("GainMult", parent, "");
        results.decrementMultiplierDisplayer = Text("LossMult", parent, "");
        results.maxMultiplierDisplayer = Text("MaxMult", parent, "");
        results.totalScoreDisplayer = Text("Total", parent, "");
        Click("Retry", null, gameManager.TransitionToLast);
        Click("Menu", null, gameManager.TransitionToNext);
        Click("Quit", null, gameManager.TransitionToQuit);
    }

    // The animation events that the GameManager's clips send.
    static GameManager Manager()
    {
        // Events reach every component on this object through SendMessage, so the GameManager
        // added below receives them. An event at 0 fires on the first frame after its state is
        // played.
        Animator animator = Make("GameManager", null).gameObject.AddComponent<Animator>();
        animator.AddEvent("next", 0.5f, "ToNext");
        animator.AddEvent("Rewind", 0.5f, "ToNext");
        animator.AddEvent("Settings", 0, "ToSettings");
        animator.AddEvent("Settings", 0.5f, "CanvasSwitch");
        animator.AddEvent("Menu", 0, "ToMenu");
        animator.AddEvent("Menu", 0.5f, "CanvasSwitch");
        GameManager gameManager = animator.gameObject.AddComponent<GameManager>();
        gameManager.animator = animator;
        return gameManager;
    }

    static void QuestionPrefab(GameObject question)
    {
        question.AddComponent<Canvas>();
        Animator animator = question.AddComponent<Animator>();
        // The "in" state starts at once, so spamStop arrives about one second after each copy
        // appears in the scene; nothing here plays "out", so DestroyQuestion waits for other code
        // to do so.
        animator.Play("in", 0, 0);
        animator.AddEvent("in", 1, "spamStop");
        animator.AddEvent("out", 1, "DestroyQuestion");
        QuestionUI ui = question.AddComponent<QuestionUI>();
        ui.numberText = Text("Number", question.transform, "");
        ui.questionText = Text("Question", question.transform, "");
        for (int i = 0; i < 4; i++)
        {
            // The loop's i is shared by all the closures and would be 4 by the time of a click;
            // choice gives buttons 1 to 4 the values 1 to 4.
            int choice = i + 1;
            ui.buttons[i] = Click(choice.ToString(), question.transform, () => ui.ReportQuestionResult(choice));
        }
        // Each answer text is a child of its button, so it prints just after that button's line.
        ui.answer1Text = Text("Answer1", ui.buttons[0].transform, "");
        ui.answer2Text = Text("Answer2", ui.buttons[1].transform, "");
        ui.answer3Text = Text("Answer3", ui.buttons[2].transform, "");
        ui.answer4Text = Text("Answer4", ui.buttons[3].transform, "");
    }

    static void MakeHourglass()
    {
        Hourglass hourglass = Add<Hourglass>("Hourglass", null);
        hourglass.lower = Make("Lower", hourglass.transform).gameObject;
        hourglass.lowerEmpty = new Vector2(0, -2);
        hourglass.lowerFull = new Vector2(0, -1);
        hourglass.higher = Make("Higher", hourglass.transform).gameObject;
        hourglass.higherEmpty = new Vector2(0, 1);
        hourglass.higherFull = new Vector2(0, 2);
        hourglass.particles = Add<ParticleSystem>("Particles", hourglass.transform).gameObject;
    }

    // Each field is checked when it is selected and when its edit ends.
    static TMP_InputField Field(string name, string text, Transform parent, CheckInput check, bool time)
    {
        TMP_InputField field = Add<TMP_InputField>(name, parent);
        field.text = text;
        // The messages start inactive, so ActiveObjects skips them and they neither print nor take
        // commands; every field gets SpecialCase.
        Transform errors = Make("ErrorMessages", field.transform);
        Text("SpecialCase", errors, "Digits only").gameObject.SetActive(false);
        if (time)
        {
            Text("NoTime", errors, "The time can't be 0").gameObject.SetActive(false);
            Text("Min>Max", errors, "The starting time can't be over the maximum time").gameObject.SetActive(false);
        }
        // The handlers ignore the text they are given and pass the field's object; += keeps any
        // handler set earlier.
        field.onSelect += _ => check.RoutineChecks(field.gameObject);
        field.onEndEdit += _ => check.RoutineChecks(field.gameObject);
        return field;
    }

    static Toggle Topic(string name, string label, Transform parent)
    {
        Toggle toggle = Add<Toggle>(name, parent);
        // The label is a child of the toggle, printed as "Label: ..." after the toggle's [ ] or
        // [x] line.
        Text("Label", toggle.transform, label);
        return toggle;
    }

    static Button Click(string name, Transform parent, System.Action onClick)
    {
        Button button = Add<Button>(name, parent);
        button.onClick = onClick;
        return button;
    }

    static TextMeshProUGUI Text(string name, Transform parent, string text)
    {
        TextMeshProUGUI label = Add<TextMeshProUGUI>(name, parent);
        label.text = text;
        return label;
    }

    static T Add<T>(string name, Transform parent) where T : Component, new()
    {
        return Make(name, parent).gameObject.AddComponent<T>();
    }

    static Transform Make(string name, Transform parent)
    {
        Transform made = new GameObject(name).transform;
        // A null parent leaves the object at the scene root, where its constructor put it; false
        // keeps localPosition, so positions set afterwards are relative to the parent.
        if (parent != null)
        {
            made.SetParent(parent, false);
        }
        return made;
    }
}
