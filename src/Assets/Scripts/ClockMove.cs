/*
 * Animates a clock in one-second ticks: a coroutine turns the minute hand a quarter turn per tick,
 * and every fourth tick also gives the hour hand a quarter turn, while Update applies the rotation
 * for as long as the flags stay set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClockMove : MonoBehaviour
{
    public Transform minuteHand;
    public Transform hourHand;
    bool moveMin = false;
    bool moveHr = false;
    float speed = 2;
    int counter = 0;
    public bool balance;

    void Start()
    {
        StartCoroutine(HandM());
    }

    void Update()
    {
        if (moveMin)
        {
            minuteHand.Rotate(new Vector3(0,0,-90 * Time.deltaTime) * speed);
        }

        if (moveHr)
        {
            hourHand.Rotate(new Vector3(0, 0, -90 * Time.deltaTime) * (speed * (2f / 3f)));
        }
        if (transform.parent.transform.parent.GetComponent<CanvasGroup>().interactable == false)
        {
            transform.localScale = new Vector2(0,0);
            
        }
        else transform.localScale = new Vector2(1,1);
    }

    IEnumerator HandM()
    {
        while (true)
        {
            // With speed 2, each tick waits 0.5 s and then turns at 180°/s for 0.5 s, which is
            // about 90°.
            yield return new WaitForSeconds(1 - (1 / speed));
            moveMin = true;
            counter++;
            if (counter == 4)
            {
                StartCoroutine(HandH());
                counter = 0;
                balance = true;
            }
            yield return new WaitForSeconds(1 / speed);
            moveMin = false;
            if (balance)
            {
                // Snaps the minute hand back to world identity after each full circle, clearing
                // drift from turning by frame time.
                minuteHand.rotation = Quaternion.identity;
                balance = false;
            }
        }
    }

    IEnumerator HandH()
    {
        moveHr = true;
        yield return new WaitForSeconds(1 / (speed * (2f / 3f)));
        moveHr = false;
    }
}
