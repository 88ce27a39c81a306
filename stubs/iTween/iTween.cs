// Replacement for the iTween animation library (outside code): only the call the game makes, moveToWorld,
// which moves an object to a world point over the time given (at once for a time of 0).
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 m_From;
	Vector3 m_To;
	float m_Time;
	float m_Elapsed;

	public static void moveToWorld(GameObject target, float time, string options, float x, float y, float z)
	{
		foreach (iTween running in target.GetComponents<iTween>()) Destroy(running);
		Vector3 to = new Vector3(x, y, z);
		if (time <= 0)
		{
			target.transform.position = to;
			return;
		}
		iTween tween = target.AddComponent<iTween>();
		tween.m_From = target.transform.position;
		tween.m_To = to;
		tween.m_Time = time;
	}

	void Update()
	{
		m_Elapsed += Time.deltaTime;
		transform.position = Vector3.Lerp(m_From, m_To, m_Elapsed / m_Time);
		if (m_Elapsed >= m_Time) Destroy(this);
	}
}
