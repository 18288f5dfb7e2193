/*
 * Records which Pool_Type a pooled unit is currently in.
 */
namespace JalveTia.Pool
{
	public class Pool_UnitState
	{
		private Pool_Type _inpool;

		public Pool_UnitState() { }

		public Pool_Type InPool
		{
			get { return _inpool; }
			set { _inpool = value; }
		}
	}
}
