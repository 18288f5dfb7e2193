/*
 * A pooled item whose behavior depends on id. Items with id 2 to 6 return to the pool after 120
 * updates. Initialize resets counters and, for id 0, the ball's pose. LateUpdate keeps the item's
 * x matched to a tracked transform. When moveOut is set, the ball flies off with growing speed and
 * spin and is restored once its z reaches 200.
 */
using UnityEngine;

public class OtherItem : JalveTia.Pool.Pooled_BehaviorUnit
{
	[Header("保龄球模型")]
	public GameObject sameBall;
	Transform traObj1;
	public int id = 0;
	[Header("是否飞走")]
	public bool moveOut = false;
	float z = 0f;
	float y = 0;
	[Header("飞走的速度")]
	float speed = 0.05f;
	float step = 0f;
	float rotateStep = 0f;
	[Header("旋转的速度")]
	float rotateSpeed = 10f;
	Vector3 v3Start = new Vector3(0f, 0.157f, 0f);
	Vector3 reboundAngle = new Vector3(0f, 0.5f, -1f);
	[Header("自动释放计时器")]
	int _timer = 0;
	protected override void OnInitFirst()
	{
		
	}

	protected override void OnInitSecond()
	{
		
	}

	protected override void OnUpdate()
	{
		MoveOut();
		if (id >= 2 && id <= 6)
		{
			_timer ++;
			if (_timer >= 120)
			{
				_timer = 0;
				restore();
			}
		}
	}

	public override void restore()
	{
		base.restore();
	}

	void FixedUpdate()
	{

	}
	private void LateUpdate()
	{
		// Initialize replaces traObj1 only when it is given a transform, so a reused item keeps
		// following its earlier target.
		if (traObj1 != null)
		{
			transform.localPosition = new Vector3(traObj1.localPosition.x, transform.localPosition.y, transform.localPosition.z);
		}
	}

	public void Initialize(int _id, Transform obj2 = null)
	{
		_timer = 0;
		rotateStep = 0f;
		z = 0;
		y = 0;
		moveOut = false;

		id = _id;

		if (id == 0 && sameBall != null)
		{
			sameBall.transform.localRotation = Quaternion.Euler(0f, 190f, 0f);
			sameBall.transform.localPosition = v3Start;
		}

		if (obj2 != null)
		{
			traObj1 = obj2;
		}
	}

	void MoveOut()
	{
		if (moveOut)
		{

			// z and y grow every frame and are added to the position each frame, so the ball
			// accelerates away.
			z += 10f * Time.deltaTime;
			y += 2f * Time.deltaTime;
			sameBall.transform.localPosition = new Vector3(sameBall.transform.localPosition.x, sameBall.transform.localPosition.y + y, sameBall.transform.localPosition.z + z);
			if (sameBall.transform.localPosition.z >= 200f)
			{
				moveOut = false;
				restore();
			}
			// The spin is 40 degrees per frame, independent of frame rate.
			rotateStep -= 40f;
			sameBall.transform.localRotation = Quaternion.Euler(rotateStep, 190f, 0f);
		}
	}

}
