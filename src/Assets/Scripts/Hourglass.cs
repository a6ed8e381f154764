/*
 * Drives the two sand bodies of an hourglass from percentToEnd, which QuestionManager sets during
 * the quiz. In the Menu scene it runs on its own: it fills over ten seconds, turns over, then
 * starts again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Hourglass : MonoBehaviour
{
    public GameObject lower;
    public Vector2 lowerEmpty;
    public Vector2 lowerFull;
    public GameObject higher;
    public Vector2 higherEmpty;
    public Vector2 higherFull;
    public float percentToEnd;
    public GameObject particles;
    private float timer = 10;
    private float buildup = 10;
    private bool idle;

    void Start()
    {
        if (SceneManager.GetActiveScene().name != "Quiz")
        {
            particles.GetComponent<ParticleSystem>().Stop();
        }
        if (SceneManager.GetActiveScene().name == "Menu")
        {
            idle = true;
            particles.GetComponent<ParticleSystem>().Play();
        }
    }

    void Update()
    {
        lower.transform.localPosition = Vector2.Lerp(lowerEmpty,lowerFull, percentToEnd);
        // The upper body uses the inverse fraction, so as percentToEnd goes from 0 to 1 one body
        // fills while the other empties.
        higher.transform.localPosition = Vector2.Lerp(higherEmpty, higherFull, 1-percentToEnd);
        if (idle)
        {
            buildup -= Time.deltaTime;
            // After 4 s buildup is 6, giving (10 - 6) / 10 = 0.4.
            percentToEnd = (timer - buildup) / timer;
        }
        if (percentToEnd >= 1)
        {
            if (SceneManager.GetActiveScene().name == "Menu")
            {
                idle = false; particles.SetActive(false);
                // Rotates at 180°/s until the z angle reaches 180, then resets the rotation and
                // restarts the ten-second fill.
                if (transform.rotation.eulerAngles.z < 180)
                {
                    transform.Rotate(new Vector3(0,0,180*Time.deltaTime));
                }
                else
                {
                    percentToEnd = 0;
                    buildup = timer;

                    transform.rotation = Quaternion.identity;
                    idle = true;
                    particles.SetActive(true);
                }
                
            }
        }
    }
}
