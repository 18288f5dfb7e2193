/*
 * Base component for pooled units. It keeps its pool state and the list that owns it, and restore
 * hands the unit back to that list.
 */
using JalveTia.Comp;

namespace JalveTia.Pool
{
	public abstract class Pooled_BehaviorUnit : BaseBehavior, Pool_Unit {
		Pool_UnitList<Pooled_BehaviorUnit> m_parentList = null;
		protected Pool_UnitState m_unitState = new Pool_UnitState();

		protected Pooled_BehaviorUnit() { }

		public virtual Pool_UnitState state() { return m_unitState; }

		public virtual void setParentList(object parentList)
		{
			// Any other kind of list casts to null, which makes restore do nothing.
			m_parentList = parentList as Pool_UnitList<Pooled_BehaviorUnit>;
		}

		public virtual void restore()
		{
			if (m_parentList != null)
			{
				m_parentList.restoreUnit (this);
			}
		}
	}
}
