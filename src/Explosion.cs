/*
 * Moves an explosion effect downward each frame at a speed that scales with the player's current
 * speed ratio, so it drifts along with the scrolling world.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {

    public FloatRange speedRange = new FloatRange(1, 3);
    
	float m_FinallySpeed;
	Vector3 m_RefVelocity;
	
    void Update () 
    {
		m_FinallySpeed = speedRange.Lerp(Player.Instance.SpeedRatio);
		// With a smooth time of 0, SmoothDamp reaches the target almost at once, so the step is
		// about speed times frame time.
		transform.position = Vector3.SmoothDamp(transform.position, transform.position + Vector3.down * m_FinallySpeed * Time.deltaTime, ref m_RefVelocity, 0);
	}
}
