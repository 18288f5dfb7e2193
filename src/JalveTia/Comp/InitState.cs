namespace JalveTia.Comp
{
	/// <summary>
	/// BaseBehavior 的初始化进度，按先后排列：还没初始化、OnInitFirst 已执行、OnInitSecond 已执行
	/// </summary>
	public enum InitState
	{
		None,
		FirstInited,
		SecondInited,
	}
}
