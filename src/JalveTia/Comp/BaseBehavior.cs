using UnityEngine;

namespace JalveTia.Comp
{
	/// <summary>
	/// 组件基类：Awake 执行 OnInitFirst，Start 执行 OnInitSecond，Update 执行 OnUpdate。
	/// DoInit 可以提前执行初始化（比如对象池新建的单元），每一步只执行一次，之后的 Awake、Start 跳过已执行的步骤。
	/// </summary>
	public abstract class BaseBehavior : MonoBehaviour
	{
		//已经完成的初始化
		private InitState m_initState = InitState.None;

		/// <summary>
		/// 第一步初始化【只调用一次】【Awake 或 DoInit 时】
		/// </summary>
		protected virtual void OnInitFirst()
		{
			//子类需要时重写
		}

		/// <summary>
		/// 第二步初始化【只调用一次】【Start 或 DoInit 时，在 OnInitFirst 之后】
		/// </summary>
		protected virtual void OnInitSecond()
		{
			//子类需要时重写
		}

		/// <summary>
		/// 每帧调用
		/// </summary>
		protected virtual void OnUpdate()
		{
			//子类需要时重写
		}

		void Awake()
		{
			DoInit(InitState.FirstInited);
		}

		void Start()
		{
			DoInit(InitState.SecondInited);
		}

		void Update()
		{
			OnUpdate();
		}

		/// <summary>
		/// 执行到 state 为止还没执行过的初始化步骤
		/// </summary>
		public void DoInit(InitState state)
		{
			if (m_initState < InitState.FirstInited && state >= InitState.FirstInited)
			{
				m_initState = InitState.FirstInited;
				OnInitFirst();
			}
			if (m_initState < InitState.SecondInited && state >= InitState.SecondInited)
			{
				m_initState = InitState.SecondInited;
				OnInitSecond();
			}
		}
	}
}
