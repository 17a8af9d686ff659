/*
 * Base data store with virtual hooks for init, loading, reading and saving; the base reports every
 * key as loaded and returns empty data.
 */
using UnityEngine;

public class DataSource 
{
	public DataSource()
	{

	}

	public virtual void init()
	{

	}

	public virtual void loadData(string dataKey)
	{

	}

	public virtual bool isLoaded(string dataKey)
	{
		return true;
	}

	public virtual string getData(string dataKey)
	{
		return string.Empty;
	}

	public virtual void saveData(string dataKey, string dataValue)
	{

	}

	public virtual void autoSave()
	{

	}
}
