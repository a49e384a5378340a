/*
 * Spins its transform by X_Rot, Y_Rot and Z_Rot degrees per second, using a Start coroutine that
 * never ends.
 */
using UnityEngine;
using System.Collections;

public class RotateGO : MonoBehaviour {
protected IEnumerator Start () {

	Transform trans = this.transform;

		while (true)

        {

		// Scaling each angle by deltaTime makes the rate independent of frame rate. With the
		// defaults the object turns -2 degrees per second about Y.
		trans.localRotation *= Quaternion.Euler(X_Rot * Time.deltaTime, Y_Rot * Time.deltaTime, Z_Rot* Time.deltaTime);
		yield return null;
		}

	}



public float X_Rot, Z_Rot;
public float Y_Rot = -2f;

}
