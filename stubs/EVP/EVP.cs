// Stand-in for Edy's Vehicle Physics (EVP, a Unity asset-store plug-in, not rebuilt): the members that src/ calls, with no physics.
using UnityEngine;

namespace EVP
{
	public class VehicleController : MonoBehaviour
	{
		public void ResetVehicle ()
		{
			transform.localEulerAngles = new Vector3 (0, transform.localEulerAngles.y, 0);
		}
	}

	public class VehicleStandardInput : MonoBehaviour
	{
		public VehicleController target;
		public float steerInput, forwardInput, reverseInput, handbrakeInput;
	}

	public class VehicleAudio : MonoBehaviour
	{
	}

	public class VehicleManager : MonoBehaviour
	{
		public VehicleCameraController cameraController;
	}

	public class VehicleCameraController : MonoBehaviour
	{
		public int view;
		public int views = 3;

		public void ChangeCamera ()
		{
			view = (view + 1) % views;
		}
	}
}

public class VehicleNitro : MonoBehaviour
{
	public bool isBoosting;

	public void NOSButtonDown ()
	{
		isBoosting = true;
	}

	public void NOSButtonUp ()
	{
		isBoosting = false;
	}
}
