using UnityEngine;

public class Cyvotor_RotateObject : MonoBehaviour
{
	public Vector3 rotateSpeed;
	public Space space = Space.Self;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(rotateSpeed * Time.deltaTime, space);
	}
}
