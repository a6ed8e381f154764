/*
 * Validates a settings input field after editing. It rejects empty or non-digit text, and for the
 * fields named IT and MT it also rejects zero and a starting time above the maximum. Every call
 * hides the previously shown error object. On failure it shows the matching child under
 * ErrorMessages and puts back the last accepted text; on success it records the field's text as
 * that accepted value.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CheckInput : MonoBehaviour
{
    public TMP_InputField initial;
    public TMP_InputField gain;
    public TMP_InputField loss;
    public TMP_InputField max;
    private GameObject errmsg;
    private GameObject overlapFix;
    private bool error;
    private string placeholder;

    void Start()
    {
       
    }

    void Update()
    {
       
    }

    public void RoutineChecks(GameObject field)
    {
        TMP_InputField fieldInput = field.GetComponent<TMP_InputField>();
        Debug.Log(placeholder);
        // Empty text counts as bad, and so does any non-digit character, so "1.5" or "-3" fail.
        bool badChar = fieldInput.text.Length == 0;
        for (int i = 0; i < fieldInput.text.Length; i++)
        {
            if(char.IsDigit(fieldInput.text[i]) == false)
            {
                badChar = true; 
            }
        }
        if (badChar)
        {
            overlapFix = field.transform.Find("ErrorMessages/SpecialCase").gameObject;
            error = true;
        }
        else if (field.name == "IT" || field.name == "MT")
        {
            if (float.Parse(fieldInput.text) == 0)
            {
                overlapFix = field.transform.Find("ErrorMessages/NoTime").gameObject;
                error = true;
            }
            else if (float.Parse(initial.text) > float.Parse(max.text)*60)
            {
                overlapFix = field.transform.Find("ErrorMessages/Min>Max").gameObject;
                error = true;
            }
        }
        if (errmsg != null)
        {
            errmsg.SetActive(false);
        }
        if (error)
        {
            errmsg = overlapFix;
            errmsg.SetActive(true);
            fieldInput.text = placeholder;
            error = false;
        }
        else 
        { 
            placeholder = fieldInput.text;    
        }
    }
}
