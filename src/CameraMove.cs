/*
 * Describes one camera waypoint as a camera position and a look-at point. Each is stored as a
 * vector and can be seeded from a transform.
 */
using UnityEngine;

public class CameraMove : BallMonoBehaviour
{

	public enum 		    Interpolator{Linear, Decelerate}

	public Transform 		positionCamera;
	public Vector3 			vectorCamera;

	public Transform 		positionLookAt;
	public Vector3			vectorLookAt;

	public bool				launchEvent = false;

	public CameraMove.Interpolator interpolator = Interpolator.Linear;

	public int duration = 3;

	// Use this for initialization
	void Start ()
	{
        base.Start();

		// The transform positions are copied once at Start, so moving those transforms afterwards
		// does not change the stored vectors.
		if(positionCamera != null)
		{
			vectorCamera = positionCamera.position;
		}
		if(positionLookAt != null)
		{
			vectorLookAt = positionLookAt.position;
		}
	}

	/// <summary>
	/// Returns a snapshot of the game camera's position and the camera pivot's position at the
	/// moment of the call.
	/// </summary>
	public static CameraMove GetCurrentCameraPosition()
	{
		CameraMove currentMoveCamera = new CameraMove();
		currentMoveCamera.positionCamera = GameManager.GetGameManager ().GetCameraGame().transform;
		currentMoveCamera.positionLookAt = GameManager.GetGameManager ().GetCameraPivot().transform;
		currentMoveCamera.vectorCamera = currentMoveCamera.positionCamera.position;
		currentMoveCamera.vectorLookAt = currentMoveCamera.positionLookAt.position;

		return currentMoveCamera;
	}

	public Vector3 GetPositionCamera()
	{
		return vectorCamera;
	}
	public Vector3 GetPositionLookAt()
	{
		return vectorLookAt;
	}

}
