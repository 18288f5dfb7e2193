namespace JalveTia.Pool
{
	/// <summary>
	/// 单元是否在池中。新单元是默认值 OutPool（刚创建就被取出使用）。
	/// </summary>
	public enum Pool_Type
	{
		//在使用中（不在池中）
		OutPool,
		//已收回，在池中空闲
		InPool,
	}
}
