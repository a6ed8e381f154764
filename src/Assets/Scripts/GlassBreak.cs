/*
 * Plays a crack effect for a wrong answer. StartUp spawns a finder object, and Update pushes it
 * right until its EdgeDetector reports true. Shatter then uses the finder's x as a half-width to
 * place a crack and a particle leak at a random point, and afterwards cleans up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class GlassBreak : MonoBehaviour
{
    public GameObject line;
    public GameObject finderPrefab;
    private GameObject xFinder;
    public Transform maxY;
    public Transform minY;
    public ParticleSystem sandy;
    private float maxX;
    private float minX;
    private float rotZ;
    private float spawnX;
    private float spawnY;
    private bool questionwrong;
 
    private void Update()
    {
        if (questionwrong)
        {
            while (!xFinder.GetComponent<EdgeDetector>().OnTriggerEnter2D())
            {
                xFinder.transform.Translate(new Vector2(1,0));
            }
            questionwrong = false;
        }
    }

    public void StartUp()
    {
        questionwrong = true;
        xFinder = Instantiate(finderPrefab, transform.position, Quaternion.identity);
        StartCoroutine(Shatter(xFinder.GetComponent<EdgeDetector>()));
    }

    IEnumerator Shatter(EdgeDetector ed)
    {
        yield return new WaitUntil(() => ed.OnTriggerEnter2D());

        maxX = ed.transform.position.x;  
        // The range is mirrored around zero: a finder at x = 4 gives a spawn x between -4 and 4.
        minX = ed.transform.position.x * -1; 
        spawnX = Random.Range(minX, maxX);
        spawnY = Random.Range(minY.position.y,maxY.position.y);
        rotZ = Random.Range(0f,360f);

        // On the right half the object is turned 180° about Y, mirroring the crack.
        if (spawnX > 0)
        {
            transform.Rotate(new Vector2(0, 180));
        }
        transform.position = new Vector2(spawnX,spawnY);
        GameObject crack = Instantiate(line, transform.position, transform.rotation);
        crack.transform.Rotate(new Vector3(0, 0, rotZ));
        crack.transform.SetParent(null, true);
        ParticleSystem leak = Instantiate(sandy, transform.position, crack.transform.rotation);
        leak.transform.SetParent(null, true);
        leak.Play();
        Destroy(xFinder);
        // Resets the object to the origin with no rotation, so the next StartUp spawns its finder
        // from the same spot.
        transform.rotation = Quaternion.identity;
        transform.position = new Vector2(0,0);
        yield return new WaitForSeconds(3f);
        Destroy(leak);
        Destroy(crack);
    }
}
