namespace EnergyBarToolkit
{

using UnityEngine;
using System.Collections.Generic;

public class MadTransform
{
	public delegate bool Predicate<T>(T t);
	
	public static T CreateChild<T>(Transform parent, string name)
		where T: Component
	{
		GameObject child = null;
		
#if !UNITY_EDITOR && UNITY_3_3
		child = new GameObject();		
#else
		child = new GameObject(name);
#endif
		child.transform.parent = parent;
		
		return child.AddComponent<T>();
	}
	
	public static T CreateChild<T>(Transform parent, string name, T template)
		where T: Component
	{
		GameObject child = CreateChild(parent, name, template.gameObject);
		return child.GetComponent<T>();
	}
	
	
	public static GameObject CreateChild(Transform parent, string name, GameObject template)
	{
		GameObject child = null;
		
		child = Object.Instantiate(template) as GameObject;
		child.transform.parent = parent;
		child.name = name;
		
		return child;
	}
	
	public static T FindChild<T>(Transform parent)
		where T: Component
	{
		return FindChild<T>(parent, t => true);
	}
	
	public static T FindChild<T>(Transform parent, Predicate<T> predicate)
		where T: Component
	{
		int children = parent.GetChildCount();
		for (int i = 0; i < children; ++i)
		{
			Transform t = parent.GetChild(i);
			T component = t.GetComponent<T>();
			if (component != null && predicate(component))
			{
				return component;
			}
			
			component = FindChild<T>(t, predicate);
			if (component != null)
			{
				return component;
			}
		}
		return null;
	}

	public static List<T> FindChildren<T>(Transform parent)
		where T: Component
	{
		return FindChildren<T>(parent, t => true);
	}
	
	public static List<T> FindChildren<T>(Transform parent, Predicate<T> predicate)
		where T: Component
	{
		List<T> result = new List<T>();
		int children = parent.GetChildCount();
		for (int i = 0; i < children; ++i)
		{
			Transform t = parent.GetChild(i);
			T component = t.GetComponent<T>();
			if (component != null && predicate(component))
			{
				result.Add(component);
			}
			
			result.AddRange(FindChildren<T>(t, predicate));
		}
		return result;
	}

	public static T FindParent<T>(Transform child)
		where T: Component
	{
		Transform parent = child.parent;
		
		while (parent != null)
		{
			T component = parent.GetComponent<T>();
			if (component != null)
			{
				return component;
			}
			
			parent = parent.parent;
		}
		
		return null;
	}
}

}
