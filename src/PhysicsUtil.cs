/*
 * Recursive setters push one physics setting onto every object in a hierarchy. Each setter visits
 * all children first, then applies the value to the root's own Rigidbody or Collider if it has
 * one. Objects without that component are skipped.
 */
using UnityEngine;

public class PhysicsUtil {
	/// <summary>
    /// 设定物体质量
    /// </summary>
    /// <param name="root">物体根节点</param>
    /// <param name="mass">刚体质量 <see cref="UnityEngine.Rigidbody.get_mass"/></param>
	public static void SetMass(Transform root, float mass)
	{
		// The child count is read once before the loop, and each child's whole subtree is handled
		// by the recursive call.
		for (int i = 0, icount = root.childCount; i < icount; i++)
		{
			Transform child = root.GetChild(i);
			SetMass(child, mass);
		}

		Rigidbody rigidbody = root.gameObject.GetComponent<Rigidbody>();
		if (rigidbody != null)
		{
			// Every body gets the same mass rather than a share of a total: three bodies set to
			// mass 2 weigh 6 together.
			rigidbody.mass = mass;
		}
	}

	/// <summary>
    /// 设定物体阻力
    /// </summary>
    /// <param name="root">物体根节点</param>
    /// <param name="drag">刚体阻力<see cref="UnityEngine.Rigidbody.get_drag"/></param>
	public static void SetDrag(Transform root, float drag)
	{
		for (int i = 0, icount = root.childCount; i < icount; i++)
		{
			Transform child = root.GetChild(i);
			SetDrag(child, drag);
		}

		Rigidbody rigidbody = root.gameObject.GetComponent<Rigidbody>();
		if (rigidbody != null)
		{
			rigidbody.drag = drag;
		}
	}

	/// <summary>
	/// 设定物体旋转阻力
	/// </summary>
	/// <param name="root">物体根节点</param>
	/// <param name="aDrag">刚体旋转阻力 <see cref="UnityEngine.Rigidbody.get_angularDrag"/></param>
	public static void SetAngularDrag(Transform root, float aDrag)
	{
		for (int i = 0, icount = root.childCount; i < icount; i++)
		{
			Transform child = root.GetChild(i);
			SetAngularDrag(child, aDrag);
		}

		Rigidbody rigidbody = root.gameObject.GetComponent<Rigidbody>();
		if (rigidbody != null)
		{
			rigidbody.angularDrag = aDrag;
		}
	}

	/// <summary>
	/// 设定物体碰撞器是否启用
	/// </summary>
	/// <param name="root">物体根节点</param>
	/// <param name="flag">碰撞器是否启用 <see cref="UnityEngine.Collider.set_enabled"/></param>
	public static void SetColliderEnable(Transform root, bool flag)
	{
		for (int i = 0, icount = root.childCount; i < icount; i++)
		{
			Transform child = root.GetChild(i);
			SetColliderEnable(child, flag);
		}

		// GetComponent returns only the first Collider, so on an object with several colliders the
		// others keep their state.
		Collider collider = root.gameObject.GetComponent<Collider>();
		if (collider != null)
		{
			collider.enabled = flag;
		}
	}

	/// <summary>
	/// 设定物体重力是否启用
	/// </summary>
	/// <param name="root">物体根节点</param>
	/// <param name="flag">物体重力是否启用 <see cref="UnityEngine.Rigidbody.set_useGravity"/></param>
	public static void SetGravityEnable(Transform root, bool flag)
	{
		for (int i = 0, icount = root.childCount; i < icount; i++)
		{
			Transform child = root.GetChild(i);
			SetGravityEnable(child, flag);
		}

		Rigidbody rigidbody = root.gameObject.GetComponent<Rigidbody>();
		if (rigidbody != null)
		{
			// Setting useGravity to false leaves the bodies simulated but unaffected by gravity.
			rigidbody.useGravity = flag;
		}
	}
}
