/*
 * Draws a background texture and, while currentValue lies in 0..1, a second texture rotated like a
 * gauge needle around mainRect's centre shifted by rotateOffset. It runs in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class Rotate : MonoBehaviour {

    public float currentValue;
    public float minAngle;
    public float maxAngle;
	public Rect mainRect;
	public Rect backgroundRect;
	public Texture rotatingObjectTexture;
	public Texture2D backgroundTexture;
    public Vector2 rotateOffset = new Vector2();

    private Vector3 centerRotateOfGUI;
	
	void OnGUI ()
	{
        centerRotateOfGUI = new Vector2(mainRect.x + mainRect.width / 2 + rotateOffset.x, mainRect.y + mainRect.height / 2 + rotateOffset.y);
		GUI.DrawTexture(backgroundRect, backgroundTexture);
        if(currentValue >= 0 && currentValue <= 1)
        {
			Matrix4x4 oldMatrix = GUI.matrix;
			// Linear mapping from 0..1 to the angle range: with min -90, max 90 and value 0.25,
			// the angle is -45 degrees.
			float angle = (maxAngle - minAngle) * currentValue + minAngle;
			GUIUtility.RotateAroundPivot(angle, centerRotateOfGUI);
			GUI.DrawTexture(mainRect, rotatingObjectTexture);
			GUI.matrix = oldMatrix;
        }
    }
}
