/*
 * Lets an instance be used as a condition, true when it is not null.
 */
using UnityEngine;

public class Nullable 
{
	public static implicit operator bool(Nullable o)
	{
		return !(o == null);
	}
}
