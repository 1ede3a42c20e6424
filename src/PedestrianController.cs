/*
 * Drives a pedestrian's animation from traffic AI output. Start registers callbacks on TSTrafficAI
 * so it can push pedal and steering values and read back the forward speed. Update then feeds the
 * stored values into Locomotion.
 */
using UnityEngine;

public class PedestrianController : MonoBehaviour
{
	protected Animator animator;

	private float speed;
	public float direction;
	private Locomotion locomotion;

	private Rigidbody body;

	private void Start()
	{
		body = GetComponent<Rigidbody>();

		animator = GetComponent<Animator>();

		locomotion = new Locomotion(animator);

		TSTrafficAI trafficAI = GetComponent<TSTrafficAI>();
        trafficAI.OnUpdateAI = OnAIUpdate;
        trafficAI.UpdateCarSpeed = UpdateSpeed;
	}

	private void UpdateSpeed(out float carSpeed)
	{
		carSpeed = transform.InverseTransformDirection(body.velocity).z;
	}

	private void OnAIUpdate(float steering, float brake, float throttle, bool isUpSideDown)
	{
		// Throttle minus brake, clamped to 0–1; a throttle of 0.8 with a brake of 0.3 gives a
		// speed of 0.5.
		speed = Mathf.Clamp01(throttle - brake);

		direction = steering;
	}

	private void Update()
	{
		if (animator)
		{
			if (body.constraints != RigidbodyConstraints.FreezeRotation)
			{
				body.constraints = RigidbodyConstraints.FreezeRotation;
			}

			// A full steering input of ±1 becomes ±45 for Locomotion.
			locomotion.Do(speed, 45f * direction);
		}
	}
}
