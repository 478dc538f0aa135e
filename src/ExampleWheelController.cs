using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
	// Settings
	public float acceleration; // This is multiplied by the user input for acceleration.
	private Rigidbody m_Rigidbody;// Holds the car's RigidBody.
    public Renderer motionVectorRenderer;

    private static class Uniforms
    {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }

	void Start()
	{
		// Save the car's RigidBody for future reference.
		m_Rigidbody = GetComponent<Rigidbody>();
        // Raises the physics spin cap well past the 25 rad/s where the motion amount saturates.
        m_Rigidbody.maxAngularVelocity = 100f;
    }

	void Update()
	{
		// Drive
        if (Input.GetKey(KeyCode.UpArrow))
		{
			m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0, 0), ForceMode.Acceleration);
        }
		else if (Input.GetKey(KeyCode.DownArrow))
		{
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0, 0), ForceMode.Acceleration);
        }

        // Up arrow spins negative on x, giving positive motion: -10 rad/s gives 0.1, and past 25
        // rad/s it clamps to ±0.25.
        float motion = -m_Rigidbody.angularVelocity.x / 100;
        if (motionVectorRenderer)
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(motion, -0.25f, 0.25f));
    }
}
