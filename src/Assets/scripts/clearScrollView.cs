/*
 * Whenever this object is enabled, it destroys every child of both scroll content objects so the
 * lists start empty.
 */
using UnityEngine;

public class clearScrollView : MonoBehaviour {

    public GameObject scrollContents_L, scrollContents_R;

    void OnEnable()
    {
        // Walks from the last index down to 0, so every current child is visited while Destroy
        // takes effect later.
        for (int i = scrollContents_L.transform.childCount - 1; i >= 0; i--)
        {
            Object.Destroy(scrollContents_L.transform.GetChild(i).transform.gameObject);
        }
        for (int i = scrollContents_R.transform.childCount - 1; i >= 0; i--)
        {
            Object.Destroy(scrollContents_R.transform.GetChild(i).transform.gameObject);
        }
    }
}
