/*
 * Applies fixed offsets to a UI element's RectTransform for three layouts and returns the same
 * object. Because tform is that same RectTransform, each later line reads values written by the
 * earlier ones. HalfCord ends with offsetMin (44, -30) and offsetMax (-27, 0), FullCord with (10,
 * -30) and (0, 5), and PantCord with (86, -320) and (-69, -210).
 */
using UnityEngine;
using UnityEngine.UI;

public class CoordinatesHandler : MonoBehaviour {

	public GameObject HalfCord (GameObject stuffObj) {
		RectTransform tform = stuffObj.GetComponent<RectTransform>();

		// The first two lines set the x offsets and keep y; the last two set y and keep the new x.
		stuffObj.GetComponent<RectTransform>().offsetMin = new Vector2 (44, tform.offsetMin.y); //44
		stuffObj.GetComponent<RectTransform>().offsetMax = new Vector2 (-27, tform.offsetMax.y); //-27
		stuffObj.GetComponent<RectTransform>().offsetMax = new Vector2(tform.offsetMax.x, 0);
		stuffObj.GetComponent<RectTransform>().offsetMin = new Vector2(tform.offsetMin.x, -30);
		
		return stuffObj;
	}

	public GameObject FullCord (GameObject stuffObj) {
		RectTransform tform = stuffObj.GetComponent<RectTransform>();

		stuffObj.GetComponent<RectTransform>().offsetMin = new Vector2 (10, tform.offsetMin.y); //10
		stuffObj.GetComponent<RectTransform>().offsetMax = new Vector2 (0, tform.offsetMax.y); //0
		stuffObj.GetComponent<RectTransform>().offsetMax = new Vector2(tform.offsetMax.x, 5);
		stuffObj.GetComponent<RectTransform>().offsetMin = new Vector2(tform.offsetMin.x, -30);

		return stuffObj;
	}

	public GameObject PantCord (GameObject stuffObj) {
		RectTransform tform = stuffObj.GetComponent<RectTransform>();

		stuffObj.GetComponent<RectTransform>().offsetMin = new Vector2 (86, tform.offsetMin.y); //86
		stuffObj.GetComponent<RectTransform>().offsetMax = new Vector2 (-69, tform.offsetMax.y); //-69
		stuffObj.GetComponent<RectTransform>().offsetMax = new Vector2(tform.offsetMax.x, -210);
		stuffObj.GetComponent<RectTransform>().offsetMin = new Vector2(tform.offsetMin.x, -320);

		return stuffObj;
	}

}
