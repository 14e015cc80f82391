/*
 * Slides its object moveDistance along its local up axis over the armory's buildspeed seconds,
 * starting from where it stands at Start.
 */
using UnityEngine;

public class BuildingLerp : MonoBehaviour
{
    private float lerpTime;
    private float currentLerpTime;

    public float moveDistance = 2f;
    private float perc = 100f;
    Vector3 startPos;
    Vector3 endPos;

    protected void Start()
    {
        startPos = transform.position;
        endPos = transform.position + transform.up * moveDistance;
        lerpTime = GameObject.Find("Armory").GetComponent<BuildArmory>().buildspeed;
    }

    protected void Update()
    {
        currentLerpTime += Time.deltaTime;
        if (currentLerpTime > lerpTime)
        {
            currentLerpTime = lerpTime;
        }

        // Clamping stops perc at exactly 1. For example, buildspeed 4 with 2 s elapsed gives 0.5,
        // halfway to endPos.
        perc = currentLerpTime / lerpTime;
        transform.position = Vector3.Lerp(startPos, endPos, perc);
    }
}
