/*
 * Shows one message child of a messages panel and fades it out. Each Display method passes a fixed
 * child index to FadeOut, which starts the FadePanel coroutine with a target alpha of zero over
 * half a second. FadePanel turns on the panel and the child, waits 0.7 seconds, and then lerps the
 * child's CanvasGroup alpha from its current value to the target. At the end it sets the alpha
 * back to 1 and turns off both the child and the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LabelsAnimManager : MonoBehaviour {

    public GameObject Messages_Obj;

    /// <summary>
    /// The child index must exist under panel, and that child must have a CanvasGroup.
    /// </summary>
    public IEnumerator FadePanel(GameObject panel, float end, int child, float lerpTime = 1.0f)
    {

        panel.SetActive(true);
        GameObject imageObj = panel.transform.GetChild(child).gameObject;
        imageObj.SetActive(true);
        CanvasGroup cg = imageObj.GetComponent<CanvasGroup>();
        float start = cg.alpha;
        yield return new WaitForSeconds(0.7f);
        float _timeStartedLerping = Time.time;
        float timeSinceStarted = Time.time - _timeStartedLerping;
        float percentageComplete = timeSinceStarted / lerpTime;

        while (true)
        {
            timeSinceStarted = Time.time - _timeStartedLerping;
            percentageComplete = timeSinceStarted / lerpTime;

            var value = Mathf.Lerp(start, end, percentageComplete);

            cg.alpha = value;

            // The check runs after the alpha is written, so the last step reaches the end value,
            // because Mathf.Lerp clamps t to 1. With a lerpTime of 0.5, a step 0.25 s in writes an
            // alpha halfway between start and end.
            if (percentageComplete >= 1.0f) break;

            yield return new WaitForFixedUpdate();
        }
        // Because the alpha is reset to fully opaque, the next call on the same child starts its
        // fade from 1 again.
        cg.alpha = 1.0f;
        imageObj.SetActive(false);
        panel.SetActive(false);
    }

    public void FadeOut(GameObject gameObject, int child)
    {
        StartCoroutine(FadePanel(gameObject, 0.0f, child, 0.5f));
    }
    public void DisplayNoItemsMsg()
    {
        FadeOut(Messages_Obj, 0);
    }
    public void DisplayAlreadyAddMsg()
    {
        FadeOut(Messages_Obj, 1);
    }
    public void DisplayAddItemMsg()
    {
        FadeOut(Messages_Obj, 2);
    }
    public void DisplayDeletedItemMsg()
    {
        FadeOut(Messages_Obj, 3);
    }
    public void DisplayMissingFieldsMsg()
    {
        FadeOut(Messages_Obj, 4);
    }
    public void DisplayInvalidPhoneMsg()
    {
        FadeOut(Messages_Obj, 5);
    }
    public void DisplayInvalidCnicMsg()
    {
        FadeOut(Messages_Obj, 6);
    }
    public void DisplayOrderPlacedMsg()
    {
        FadeOut(Messages_Obj, 7);
    }
    public void DisplayNoItemSelectedMsg()
    {
        FadeOut(Messages_Obj, 8);
    }

}
