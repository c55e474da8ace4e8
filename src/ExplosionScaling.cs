/*
 * Grows the object uniformly, adding ten to its scale each second, starting from the inspector
 * value.
 */
using UnityEngine;

public class ExplosionScaling : MonoBehaviour 
{
	public float scale;
	private float scaleFactor = 10f;

	void Update () 
	{
		this.transform.localScale = Vector3.one*scale;
		scale += Time.deltaTime * scaleFactor;
	}
}
