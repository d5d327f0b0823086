/// <summary>
/// Makes the object bob vertically on a sine wave: Start raises it by height and stores that as the
/// centre, then Update swings it between the original position and twice height above it.
/// </summary>
public class handBounce : UnityEngine.MonoBehaviour
{
	public float height;
	private float newY;
	private float speed = 5f;
	private float startX;
	private float startY;
	private float startZ;
	private UnityEngine.Transform _thisTrans;
	private void Start()
	{
		this._thisTrans = base.transform;
		this.startX = this._thisTrans.position.x;
		this.startY = this._thisTrans.position.y + this.height;
		this.startZ = this._thisTrans.position.z;
		this._thisTrans.position = new UnityEngine.Vector3(this.startX, this.startY, this.startZ);
	}

	private void Update()
	{
		// With speed 5, one full cycle takes about 1.26 seconds.
		this.newY = UnityEngine.Mathf.Sin(UnityEngine.Time.time * this.speed) * this.height;
		this._thisTrans.position = new UnityEngine.Vector3(this.startX, this.startY + this.newY, this.startZ);
	}
}
