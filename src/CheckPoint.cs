/*
 * In the editor, numbers each checkpoint still named "CheckPoint"; in builds the component removes
 * itself.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CheckPoint : MonoBehaviour {

	public static int count;
	
	void Start () {
		if (Application.isEditor) {
			if (name == "CheckPoint") {
				count++;
				name = "CheckPoint "+count;
			}
		} else {
			Destroy(this);
		}
	}
}
