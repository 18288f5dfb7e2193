/*
 * Hands out units of one type. takeUnit reuses a free unit when there is one and builds a new one
 * from the template only when none is left. It marks the unit OutPool on the way out. restoreUnit
 * marks it InPool, adds it to the free list and lets the subclass react through OnUnitChangePool.
 */
using System.Collections.Generic;

namespace JalveTia.Pool
{
	/// <summary>
	/// 对象池里一种单元的列表：记住模板，取出时给空闲单元或新建单元，收回时放回空闲列表。
	/// </summary>
	public abstract class Pool_UnitList<T> where T : class, Pool_Unit
	{
		//模板（预制体），不是 GameObject 时新建空节点
		protected object m_template = null;
		//已经创建的单元数量
		protected int m_createdNum = 0;
		//空闲（在池中）的单元
		protected List<T> m_freeList = new List<T>();

		public void setTemplate(UnityEngine.Object template)
		{
			m_template = template;
		}

		/// <summary>
		/// 取出一个单元：有空闲的用空闲的，没有就新建一个
		/// </summary>
		public UT takeUnit<UT>() where UT : T
		{
			T unit = null;
			if (m_freeList.Count > 0)
			{
				// Takes from the end, so the most recently returned unit is reused first and
				// RemoveAt shifts nothing.
				unit = m_freeList[m_freeList.Count - 1];
				m_freeList.RemoveAt(m_freeList.Count - 1);
			}
			else
			{
				unit = createNewUnit<UT>();
				m_createdNum++;
				// Only newly created units get the parent list; reused units keep the one set when
				// they were created.
				unit.setParentList(this);
			}
			unit.state().InPool = Pool_Type.OutPool;
			return (UT)unit;
		}

		/// <summary>
		/// 收回一个单元；已经在池中的不再重复收回
		/// </summary>
		public void restoreUnit(T unit)
		{
			// A second restore of the same unit returns here, so the free list never holds it
			// twice.
			if (unit.state().InPool == Pool_Type.InPool)
			{
				return;
			}
			unit.state().InPool = Pool_Type.InPool;
			m_freeList.Add(unit);
			OnUnitChangePool(unit);
		}

		//按模板新建一个单元
		protected abstract T createNewUnit<UT>() where UT : T;

		//单元被收回到池中时
		protected abstract void OnUnitChangePool(T unit);
	}
}
