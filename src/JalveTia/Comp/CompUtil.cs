/*
 * Creates an empty named GameObject and resets its local position, scale and rotation, so it sits
 * exactly at the parent's origin.
 */
using UnityEngine;

namespace JalveTia.Comp
{
	public static class CompUtil
	{
		//在目标节点下创建空节点
		public static Transform Create(Transform _transform, string name)
		{
			GameObject newGo = new GameObject(name);
			Transform item = newGo.transform;
			// With a null parent the new object stays at the scene root.
			if (_transform != null)
				item.SetParent(_transform);

			item.localPosition = Vector3.zero;
			item.localScale = Vector3.one;
			item.localRotation = Quaternion.identity;
			newGo.name = name;
			return item;
		}
	}
}
