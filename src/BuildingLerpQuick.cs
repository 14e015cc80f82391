/*
 * Does the same slide along the local up axis as the slower building piece, but takes its duration
 * from the armory's quickbuild value.
 */
using UnityEngine;

public class BuildingLerpQuick : MonoBehaviour
{
    /// <summary>
    /// This default is replaced in Start before the first Update reads it.
    /// </summary>
    private float lerpTime = 0.1f;
    private float currentLerpTime;

    public float moveDistance = 2f;
    private float perc = 100f;
    Vector3 startPos;
    Vector3 endPos;

    protected void Start()
    {
        startPos = transform.position;
        endPos = transform.position + transform.up * moveDistance;
        lerpTime = GameObject.Find("Armory").GetComponent<BuildArmory>().quickbuild;
    }

    protected void Update()
    {
        currentLerpTime += Time.deltaTime;
        if (currentLerpTime > lerpTime)
        {
            currentLerpTime = lerpTime;
        }

        // Once elapsed time is clamped, perc stays at 1 and the object rests at endPos.
        perc = currentLerpTime / lerpTime;
        transform.position = Vector3.Lerp(startPos, endPos, perc);
    }
}
