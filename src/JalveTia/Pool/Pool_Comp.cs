/*
 * Keeps one Pool_UnitList_Comp per unit type, created on first request and linked back to this
 * component. takeUnit gets a unit from that list, then parents it under this node and activates
 * it. OnUnitChangePool does the reverse for a returned unit: it hides it and parents it back here.
 */
using System;
using System.Collections.Generic;
using JalveTia.Comp;

namespace JalveTia.Pool
{
	/// <summary>
	/// 组件对象池：每种单元一个列表，取出的单元挂在池节点下并激活，收回的单元挂回池节点下并隐藏。
	/// </summary>
	public class Pool_Comp : BaseBehavior
	{
		//每种单元的列表
		private Dictionary<Type, Pool_UnitList_Comp> m_lists = new Dictionary<Type, Pool_UnitList_Comp>();

		/// <summary>
		/// 获取 T 的列表，第一次获取时创建
		/// </summary>
		public Pool_UnitList_Comp getList<T>() where T : Pooled_BehaviorUnit
		{
			Pool_UnitList_Comp list = null;
			if (!m_lists.TryGetValue(typeof(T), out list))
			{
				list = new Pool_UnitList_Comp();
				// The new list is linked to this pool before it is cached, so every cached list
				// already knows its pool.
				list.setPool(this);
				m_lists.Add(typeof(T), list);
			}
			return list;
		}

		/// <summary>
		/// 取出一个 T：空闲的或新建的，挂在池节点下并激活
		/// </summary>
		public T takeUnit<T>() where T : Pooled_BehaviorUnit
		{
			T unit = getList<T>().takeUnit<T>();
			// The unit is parented before it is activated, so it becomes active already under the
			// pool node.
			unit.transform.SetParent(transform);
			unit.gameObject.SetActive(true);
			return unit;
		}

		/// <summary>
		/// 单元被收回时：隐藏并挂回池节点下
		/// </summary>
		public void OnUnitChangePool(Pooled_BehaviorUnit unit)
		{
			unit.gameObject.SetActive(false);
			unit.transform.SetParent(transform);
		}
	}
}
