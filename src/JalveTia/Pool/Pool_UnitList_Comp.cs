/*
 * Builds each new pooled unit as a GameObject, cloned from the template when that is a GameObject
 * and empty otherwise. Pool-change notices are passed on to the Pool_Comp given through setPool,
 * if there is one.
 */
using JalveTia.Comp;
using UnityEngine;

namespace JalveTia.Pool
{
	public class Pool_UnitList_Comp : Pool_UnitList<Pooled_BehaviorUnit> {
		protected Pool_Comp m_pool;

		public Pool_UnitList_Comp() { }

		public void setPool(Pool_Comp pool) { m_pool = pool; }

		protected override Pooled_BehaviorUnit createNewUnit<UT>() {
			GameObject go = null;
			if (m_template != null && m_template is GameObject) {
				go = GameObject.Instantiate((GameObject)m_template);
			} else {
				go = new GameObject();
				go.name = typeof(UT).Name;
			}
			// For example, an empty object for type Foo becomes Foo_3 when m_createdNum is 3.
			go.name += "_" + m_createdNum;
			// A component already on the template clone is reused, and one is added only if it is
			// missing.
			UT unit = go.GetComponent<UT>();
			if (unit == null) {
				unit = go.AddComponent<UT>();
			}
			unit.DoInit(InitState.SecondInited);
			return unit;
		}

		protected override void OnUnitChangePool(Pooled_BehaviorUnit unit) {
			if (m_pool != null) {
				m_pool.OnUnitChangePool(unit);
			}
		}

	}
}
