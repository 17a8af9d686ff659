/*
 * Recursively puts root and every descendant on the given layer, children first.
 */
using UnityEngine;

public class RenderControl {
	
	public static void SetObjectLayer(Transform root, int layerID)
	{
		for (int i = 0; i < root.GetChildCount(); i++)
		{
			Transform obj = root.GetChild(i);
			SetObjectLayer(obj, layerID);
		}

		root.gameObject.layer = layerID;
	}
	
}
