namespace JalveTia.Pool
{
	/// <summary>
	/// 对象池单元
	/// </summary>
	public interface Pool_Unit
	{
		//单元的池状态
		Pool_UnitState state();
		//设置单元所属的列表，restore 时收回到这个列表
		void setParentList(object parentList);
		//把单元收回到所属的列表
		void restore();
	}
}
