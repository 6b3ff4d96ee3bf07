using UnityEngine;

public class Sun : MonoBehaviour {
	public Transform target;
	public Vector3 position;
	
	// Use this for initialization
	void Start () 
	{
		
		
	}
	
	// Update is called once per frame
	void Update () 
	{

			// Follows target on X and Z at the fixed offset. Height never changes.
			transform.position=new Vector3(target.position.x+position.x,transform.position.y ,target.position.z+position.z);

	}
}
