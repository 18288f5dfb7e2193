/*
 * Drives two global shader bend values every frame, in edit mode as well. A frame counter ticks
 * every 60 frames, and after a random number of ticks Change picks new targets. Each value then
 * moves 0.5 per frame toward its target and is sent to shaders scaled by 0.01.
 */
using UnityEngine;


//使用这个工具需要用到CurvedWorld这个shader
[ExecuteInEditMode]
public class WorldCurver : MonoBehaviour
{
	private int _UpOrDown;
	private int _LeftOrRight;
	[Header("上下弯曲")]
	[Range(-400, 400)]
	public float UpOrDown = 0;
	[Header("左右弯曲")]
	[Range(-400, 400)]
	public float LeftOrRight = 0;

	int time1 = 0;
	int time2 = 0;
	int time3 = 1;
	//随机数
	int randomLeftOrRight = 0;
	int randomUpOrDown = 0;
	bool change1 = false;
	bool change2 = false;


	void OnEnable()
	{
		// The property IDs are cached once on enable, so Update avoids string lookups.
		_UpOrDown = Shader.PropertyToID("_UpOrDown");
		_LeftOrRight = Shader.PropertyToID("_LeftOrRight");
	}

	private void Update()
	{
		//时间计算
		time1++;
		// This counts frames, not seconds, so the period depends on frame rate. With time3
		// starting at 1, the first Change comes after 60 frames.
		if (time1 % 60 == 0)
		{
			time1 = 0;
			time2++;
			if (time2 % time3 == 0)
			{
				time2 = 0;
				// Random.Range with ints excludes the maximum, so the next wait is 5 to 9 ticks.
				time3 = Random.Range(5, 10);
				Change();
			}
		}


		//变化
		if (change1)
		{
			// Moves 0.5 per frame toward the target and stops on it when it is reached or passed.
			if (randomUpOrDown <= UpOrDown)
			{
				UpOrDown -= 0.5f;
				if (randomUpOrDown >= UpOrDown)
				{
					UpOrDown = randomUpOrDown;
					change1 = false;
				}
			}
			else
			{
				UpOrDown += 0.5f;
				if (randomUpOrDown <= UpOrDown)
				{
					UpOrDown = randomUpOrDown;
					change1 = false;
				}
			}
		}
		// Left/right bending steps toward its own target in the same way as up/down.
		if (change2)
		{
			if (randomLeftOrRight <= LeftOrRight)
			{
				LeftOrRight -= 0.5f;
				if (randomLeftOrRight >= LeftOrRight)
				{
					LeftOrRight = randomLeftOrRight;
					change2 = false;
				}
			}
			else
			{
				LeftOrRight += 0.5f;
				if (randomLeftOrRight <= LeftOrRight)
				{
					LeftOrRight = randomLeftOrRight;
					change2 = false;
				}
			}
		}



		// For example, an UpOrDown of -300 is sent as -3.
		Shader.SetGlobalFloat(_UpOrDown, UpOrDown * 0.01f);
		Shader.SetGlobalFloat(_LeftOrRight, LeftOrRight * 0.01f);
	}


	private void Change()
	{

		// The up/down target always falls between -400 and -151, so the world only bends one way
		// vertically.
		randomUpOrDown = Random.Range(-400, -150);
		randomLeftOrRight = Random.Range(-400, 400);
		change1 = true;
		change2 = true;

	}
}
