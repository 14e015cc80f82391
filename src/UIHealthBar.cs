/*
 * Keeps a screen-space health bar over a target each frame and sets its fill width from a health
 * fraction.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHealthBar : MonoBehaviour
{
    public Transform target;
    public Image foregroundImage;
    public Image backgroundImage;
    public Vector3 offset;
    private void LateUpdate()
    {
        // A dot product of zero or less means the target is level with or behind the camera, so
        // both images are hidden.
        bool isBehind = Vector3.Dot((target.position - Camera.main.transform.position).normalized,Camera.main.transform.forward) <= 0.0f;
        foregroundImage.enabled = !isBehind;
        backgroundImage.enabled = !isBehind;

        transform.position = Camera.main.WorldToScreenPoint(target.position + offset);
    }
    public void SetHealthBarPercentage(float percentage) // sets health image to a percentage to take off hp
    {
        // Fill width is the bar's own width times the fraction, e.g. 200 wide at 0.25 gives 50;
        // the fraction is not clamped.
        float newPos = GetComponent<RectTransform>().rect.width * percentage;
        foregroundImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, newPos);
    }
}
