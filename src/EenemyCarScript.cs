using UnityEngine;

/// <summary>
/// Drives an enemy car forward at _speed; CheckPointRacing halts it.
/// </summary>
public class EenemyCarScript : MonoBehaviour
{
	public float _speed;
	public float tempTime;

	void Update()
	{
		transform.Translate(0, 0, _speed * Time.deltaTime);
	}
}
