/*
 * Static helpers for a transform tree: destroy the direct children, search descendants by exact
 * name, collect every match including the root, and parent an object with its local transform
 * reset.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameObjectUtil
{
	/// <summary>
	/// 销毁对象节点下的所有子节点
	/// </summary>
	/// <param name="root">根节点</param>
	public static void DestoryAllChildren(Transform root)
	{
		// Destroy is deferred to the end of the frame, so the child count and indices stay stable
		// during this loop.
		for (int i = 0; i < root.GetChildCount(); i++)
		{
			GameObject child = root.GetChild(i).gameObject;
			GameObject.Destroy(child);
		}
	}
	
	/// <summary>
    /// 循环查找对象根节点
    /// </summary>
    /// <param name="root">根节点</param>
    /// <param name="findName">查找条件</param>
	public static GameObject Find(Transform root, string findName)
	{
		// Depth-first, pre-order: a child is tested before its own descendants, and the first
		// match in that order wins. Root itself is never compared, and null means no match was
		// found.
		for (int i = 0; i < root.GetChildCount(); i++)
		{
			GameObject child = root.GetChild(i).gameObject;
			if (child.name == findName)
			{
				return child;
			}

			GameObject obj = Find(child.transform, findName);
			if (obj != null)
			{
				return obj;
			}
		}
		return null;
	}
	
	/// <summary>
    /// 循环查找对象根节点
    /// </summary>
    /// <param name="root">根节点</param>
    /// <param name="findName">查找条件</param>
	public static void FindAll(Transform root, string findName,List<GameObject> list)
	{
		// Post-order: descendants are added before their parent, and root itself is included when
		// its name matches.
		for (int i = 0; i < root.GetChildCount(); i++)
		{
			GameObject child = root.GetChild(i).gameObject;
			FindAll(root.GetChild(i), findName, list);
		}
		if (root.gameObject.name == findName)
		{
			list.Add(root.gameObject);
		}
	}
	
	/// <summary>
	/// 绑定对象到父节点下
	/// </summary>
	/// <param name="parent">父节点</param>
	/// <param name="child">需要绑定的对象</param>
	public static void AttachToRoot(Transform parent, Transform child)
	{
		// Setting the parent first makes the following local values relative to the new parent.
		child.parent = parent;
		child.localPosition = Vector3.zero;
		child.localRotation = Quaternion.identity;
		child.localScale = Vector3.one;
	}

	/// <summary>
	/// 绑定对象到父节点下，并设定相对位置
	/// </summary>
	/// <param name="parent">父节点</param>
	/// <param name="child">需要绑定的对象</param>
	/// <param name="pos">绑定的相对位置</param>
	public static void AttachToRoot(Transform parent, Transform child, Vector3 pos)
	{
		child.parent = parent;
		child.localPosition = pos;
		child.localRotation = Quaternion.identity;
		child.localScale = Vector3.one;
	}
}
