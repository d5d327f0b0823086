/*
 * Bobs the object up and down on a sine wave at a random speed.
 */
using UnityEngine;

public class crowdScript : MonoBehaviour {
	private float height = 0.25f;
	
	private float speed;
	private float newY;
	private float startX;
	private float startY;
	private float startZ;
	
	private Transform _thisTrans;
	
	// Use this for initialization
	void Start () {
		
		// The int overload excludes 4, so about one in four objects stops updating. Start still
		// finishes, so disabled ones are lifted but stay still.
		if(Random.Range(0,4) == 0) {
			this.enabled = false;
		}
		
		speed = Random.Range(3.5f,5.0f);
		
		_thisTrans = this.transform;
		startX = _thisTrans.localPosition.x;
		startY = _thisTrans.localPosition.y + height;
		startZ = _thisTrans.localPosition.z;
		_thisTrans.localPosition = new Vector3(startX,startY,startZ);
	}
	
	// Update is called once per frame
	void Update () {
		
		// The offset swings ±0.25 around the raised start, so the lowest point is the original
		// position.
		newY = Mathf.Sin(Time.time * speed) * height;
		_thisTrans.localPosition = new Vector3(startX,startY + newY,startZ);
	}
}
