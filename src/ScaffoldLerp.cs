/*
 * Once removeScaffold is set, moves the scaffold moveDistance along its local up axis over
 * lerpTime seconds with a dust cloud. It then marks the building event as ended and destroys
 * itself 3 s later.
 */
using UnityEngine;

public class ScaffoldLerp : MonoBehaviour
{
    public float lerpTime;
    private float currentLerpTime;

    public float moveDistance = 1f;
    public bool removeScaffold;
    public ParticleSystem DustCloud;

    private float perc = 100f;
    private bool doOnce;
    private bool doParticleOnce;
    Vector3 startPos;
    Vector3 endPos;

    protected void Start()
    {
    }

    protected void Update()
    {
        // Until removal starts, both ends are recomputed each frame, so the move begins from
        // wherever the scaffold is at that moment.
        if (!doOnce)
        {
            startPos = transform.position;
            endPos = transform.position + transform.up * moveDistance;
        }

        if (removeScaffold) {
            doOnce = true;
            RemoveScaffold();

            if (!doParticleOnce)
            {
                doParticleOnce = true;
                DustCloud.Play();
            }
        }

        // Clamping in RemoveScaffold makes perc exactly 1 once lerpTime has elapsed. It starts at
        // 100, so this never matches before removal begins.
        if(perc == 1f)
        {
            DustCloud.Stop();
            GameObject.Find("BuildingContainer").GetComponent<BuildingEvent>().EventEnded = true;
            Destroy(gameObject, 3f);
        }
    }

    protected void RemoveScaffold()
    {
        currentLerpTime += Time.deltaTime;
        if (currentLerpTime > lerpTime)
        {
            currentLerpTime = lerpTime;
        }

        perc = currentLerpTime / lerpTime;
        transform.position = Vector3.Lerp(startPos, endPos, perc);
    }
}
