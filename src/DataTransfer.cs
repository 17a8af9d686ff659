/*
 * Holds no state or behaviour beyond an empty public constructor.
 */
using UnityEngine;

class DataTransfer
{
	public DataTransfer()
	{

	}
}
