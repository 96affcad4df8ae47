/*
 * Lazily finds the scene object named PresentLevel and caches its component. When that object is
 * absent, the method logs and returns null, and the next call searches again.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Assertions;

public class PresentLevel : MonoBehaviour
{
	static PresentLevel singleton;

	public CameraMove[] listMoveCamera;

	public static PresentLevel SharedInstance()
	{
		if (singleton == null) {
			GameObject presentLevelGameObject = GameObject.Find("PresentLevel");

			if(presentLevelGameObject != null) {
				singleton = presentLevelGameObject.GetComponent<PresentLevel> ();
			}else{
				Debug.Log("PresentLevel not found, please create PresentLevelObject ! With Script PresentLevelScript");
			}
		}
		return singleton;
	}

	/// <summary>
	/// True only for a non-null, non-empty list of camera moves.
	/// </summary>
	public bool HaveCamera()
	{
		if (listMoveCamera != null && listMoveCamera.Length > 0)
			return true;
		return false;
	}
}
