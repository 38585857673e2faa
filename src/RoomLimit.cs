/*
 * Copies its position into SmoothFollow's room minimum or maximum, then destroys its own object.
 */
using UnityEngine;

public class RoomLimit : MonoBehaviour {
	public enum LimitType {Min, Max};
	public LimitType type;
	
	// Use this for initialization
	void Start () {
		if(type == LimitType.Min){
			SmoothFollow.roomMin = gameObject.transform.position;
		}else{
			SmoothFollow.roomMax = gameObject.transform.position;
		}
		Destroy(gameObject);
	}
}
