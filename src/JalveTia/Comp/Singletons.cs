/*
 * Keeps one BaseBehavior per string key in a static dictionary. Get creates a GameObject carrying
 * the component on first request, and Destroy or Clear removes the entry and destroys the object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace JalveTia.Comp
{
	//获取单例模式
	public static class Singletons
	{
		private static Dictionary<string, BaseBehavior> m_singletons = new Dictionary<string, BaseBehavior>();

		public static T Get<T>(string name) where T : BaseBehavior
		{
			BaseBehavior obj = null;
			m_singletons.TryGetValue(name, out obj);
			// Unity's null check also treats a destroyed component as null, so such an entry is
			// replaced with a fresh one.
			if (obj == null) {
				GameObject go = new GameObject(name);
				obj = go.AddComponent<T>();
				m_singletons[name] = obj;
			}
			// If the key already maps to a different type, the cast gives null.
			return obj as T;
		}
		//销毁单例模式
		public static void Destroy(string name)
		{
			BaseBehavior obj = null;
			m_singletons.TryGetValue(name, out obj);
			if (obj != null) {
				m_singletons.Remove(name);
				UnityEngine.Object.DestroyImmediate(obj.gameObject);
			}
		}
		//清空所有单例模式
		public static void Clear()
		{
			// The keys are copied first because Destroy removes entries, and changing a dictionary
			// while enumerating it throws.
			List<string> removeNameList = new List<string>();
			foreach (string name in m_singletons.Keys) {
				removeNameList.Add(name);
			}
			foreach (string name in removeNameList) {
				Destroy(name);
			}
		}
	}
	
}
