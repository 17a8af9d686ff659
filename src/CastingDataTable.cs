/*
 * Loads a JSON table whose rows are identified by their Key field and indexes it for lookup by
 * key, by exact column values or by best partial match. loadTable marks the searchable columns and
 * their group ids. analyse builds a value index for each searchable column and a map from group to
 * columns. addValue then fills those indexes row by row, so analyse must run first. In both
 * searches a query field matches a row when any column in that field's group holds the value, and
 * the results are row keys.
 */
using System.Collections.Generic;
using System.Linq;


public class CastingDataTable
{
	Dictionary<JSONObject,JSONObject> metaTable;//<object,datachunk>
	List<string> colNames;
	Dictionary<string, int> keys;//colname as keyname,dbid as value
	Dictionary<int, List<string>> groupKeys;//<gid,<keyname>>
	Dictionary<string, Dictionary<JSONObject, List<JSONObject>>> searchMap;//<keyname,<key,value>>
	/// <summary>
	/// Filled only when the table has a searchable column; findByValue treats an empty map as
	/// meaning no group check.
	/// </summary>
	Dictionary<JSONObject,Dictionary<int,List<JSONObject>>> keyGroupValuesMap;//<metakey,<gid,<value>>>

	public CastingDataTable(){
		metaTable = new Dictionary<JSONObject, JSONObject>();
		colNames = new List<string>();
		keys = new Dictionary<string, int>();
		groupKeys = new Dictionary<int, List<string>>();
		searchMap = new Dictionary<string, Dictionary<JSONObject, List<JSONObject>>>();
		keyGroupValuesMap = new Dictionary<JSONObject, Dictionary<int, List<JSONObject>>>();
	}

	public JSONObject findByKey(JSONObject key){
		if(metaTable.ContainsKey(key)){
			return metaTable[key];
		}
		return null;
	}
	/// <summary>
	/// Returns the live dictionary, so changes made through it bypass searchMap and
	/// keyGroupValuesMap.
	/// </summary>
	public Dictionary<JSONObject, JSONObject> getMetaTable(){
		return metaTable;
	}
	/// <summary>
	/// First, for each query field, collects the keys of rows in which any column of that field's
	/// group equals the value; a field in no group yields an empty set. It then intersects these
	/// sets, so an empty query or any unmatched field returns nothing. Example: with A and B in
	/// group 1, the query {A:x} also finds a row whose B is x.
	/// </summary>
	public List<JSONObject> findByValue(JSONObject v){
		List<List<JSONObject>> dataSpaceList = new List<List<JSONObject>>();
		foreach(var v_kn in v.keys){
			int gid = getGoupID(v_kn);
			List<string> kn_list = getKeysByGroupID(gid);
			JSONObject kn_v = v[v_kn];
			List<JSONObject> kn_v_list = new List<JSONObject>();
			foreach(var kn in kn_list){
				List<JSONObject> dataset = getDataSet(kn,kn_v);
				if(dataset!=null){
					// Set steps compare with JsonObjectEquality, while getDataSet looks values up
					// with the dictionaries' default JSONObject equality.
					kn_v_list = kn_v_list.Union(dataset,new JsonObjectEquality()).ToList().Distinct(new JsonObjectEquality()).ToList ();
				}
			}
			dataSpaceList.Add(kn_v_list);
		}

		List<JSONObject> begin = new List<JSONObject>();
		if(dataSpaceList.Count>0){
			begin.InsertRange(0,dataSpaceList[0]);
		}
		foreach(var ds in dataSpaceList){
			begin = begin.Intersect(ds,new JsonObjectEquality()).ToList();
		}

		// Rechecks each candidate: query values are grouped by group id, and a row passes only if
		// its values in each such group include every query value there. Example: {A:x, B:y} with
		// A and B in group 1 accepts a row with A=y and B=x.
		List<JSONObject> precise = new List<JSONObject>();
		foreach(var b_k in begin){
			JSONObject b = findByKey(b_k);
			if(keyGroupValuesMap.Count==0){
				precise.Add(b_k);
			}else{
				Dictionary<int,List<JSONObject>> b_k_map = keyGroupValuesMap[b_k];
				if(b!=null){
					bool ok = true;
					Dictionary<int, List<JSONObject>> v_grouip = new Dictionary<int, List<JSONObject>>();
					foreach(var v_kn in v.keys){
						int gid = getGoupID(v_kn);
						JSONObject kn_v = v[v_kn];
						if(!v_grouip.ContainsKey(gid)){
							v_grouip.Add(gid,new List<JSONObject>());
						}
						List<JSONObject> gv_list = v_grouip[gid];
						gv_list.Add(kn_v);
					}
					foreach(var kv_pair in v_grouip){
						List<JSONObject> v_list = kv_pair.Value;
						List<JSONObject> b_list = b_k_map[kv_pair.Key];
						List<JSONObject> result = b_list.Intersect(v_list,new JsonObjectEquality()).ToList();
						ok = result.Count == v_list.Count;
						if(ok==false){
							break;
						}
					}
					if(ok) {
						precise.Add(b_k);
					}
				}
			}
		}
		precise=precise.Distinct(new JsonObjectEquality()).ToList();
		return precise;
	}
	/// <summary>
	/// Scores each row key by how many query fields it matched, using findByValue's group lookup,
	/// and returns the highest-scoring key. Ties go to the first key reached in dictionary order.
	/// When nothing matches it returns a new empty JSONObject, not null.
	/// </summary>
	public JSONObject findLike(JSONObject v){
		List<List<JSONObject>> dataSpaceList = new List<List<JSONObject>>();
		foreach(var v_kn in v.keys){
			int gid = getGoupID(v_kn);
			List<string> kn_list = getKeysByGroupID(gid);
			JSONObject kn_v = v[v_kn];
			List<JSONObject> kn_v_list = new List<JSONObject>();

			foreach(var kn in kn_list){
				List<JSONObject> dataset = getDataSet(kn,kn_v);
				if(dataset!=null){
					kn_v_list = kn_v_list.Union(dataset,new JsonObjectEquality()).ToList().Distinct(new JsonObjectEquality()).ToList ();
				}
			}
			dataSpaceList.Add(kn_v_list);
		}

		Dictionary<JSONObject,int> set = new Dictionary<JSONObject, int>();
		foreach (var ds in dataSpaceList) {
			foreach(var d in ds){
				if(set.ContainsKey(d)){
					set[d]++;
				}else{
					set.Add (d,1);
				}
			}
		}
		int max = -1;
		JSONObject result = new JSONObject();
		foreach(var s in set){
			if(s.Value > max){
				result = s.Key;
				max = s.Value;
			}
		}
		return result;
	}
	/// <summary>
	/// ColumnNames and Keys2 are parallel arrays; a column is searchable only if its Keys2 entry is
	/// above zero, and that number is its group id.
	/// </summary>
	public void loadTable(string tableName,string tablePath){
		string content = DataTable.DataUtility.ReadCastingDataTableFile(tablePath);
		JSONObject asset = new JSONObject(content);
		
		for (int i = 0; i < asset["ColumnNames"].list.Count; i++) {
			colNames.Add (asset ["ColumnNames"] [i].str);
			if (asset ["Keys2"] [i].n > 0) {
				keys.Add (asset ["ColumnNames"] [i].str, (int)asset ["Keys2"] [i].n);
			}	
		}
		// Must come before the row loop, since addValue indexes into searchMap entries that
		// analyse creates.
		analyse ();

		for (int i = 0; i < asset["Value"].list.Count; i++) {
			JSONObject jo = asset["Value"][i];
			JSONObject k = jo["Key"];
			addValue(k,jo);
		}
	}
	public int size(){
		return metaTable.Count;
	}

	/// <summary>
	/// Gives -1 for a column that isn't searchable; loaded group ids are all above zero, so -1
	/// matches no group.
	/// </summary>
	public int getGoupID(string keyName){
		if(keys.ContainsKey (keyName)){
			return keys[keyName];
		}
		return -1;
	}
	
	/// <summary>
	/// Null when the column isn't indexed or no row holds that value in it.
	/// </summary>
	List<JSONObject> getDataSet(string key,JSONObject v){
		if (searchMap.ContainsKey (key) == false) {
			return null;
		}
		var keyValues = searchMap [key];
		if(keyValues.ContainsKey (v)==false){
			return null;
		}
		return keyValues[v];
	}
	
	// A group with no columns, as for a field that isn't searchable, finds no rows.
	List<string> getKeysByGroupID(int gid){
		if (groupKeys.ContainsKey (gid) == false) {
			return new List<string>();
		}
		return groupKeys [gid];
	}
	void analyse(){
		foreach (var kn in keys) {
			Dictionary<JSONObject,List<JSONObject>> valueObject = new Dictionary<JSONObject,List<JSONObject>>();
			searchMap.Add(kn.Key,valueObject);
			//analyse gid
			if(groupKeys.ContainsKey(kn.Value)){
				groupKeys[kn.Value].Add(kn.Key);
			}else{
				List<string> knList = new List<string>();
				knList.Add(kn.Key);
				groupKeys.Add(kn.Value,knList);
			}
		}
	}
	/// <summary>
	/// A repeated key is ignored, so the first row with that key wins.
	/// </summary>
	void addValue(JSONObject key,JSONObject data){
		if (metaTable.ContainsKey (key)) {
			return;
		}
		metaTable.Add (key, data);
		Dictionary<int,List<JSONObject>> gvl = new Dictionary<int, List<JSONObject>>();
		foreach (var kn in keys) {
			string keyName = kn.Key;
			var gid = kn.Value;
			var keyValue = searchMap[keyName];
			JSONObject value = data[keyName];
			if(keyValue.ContainsKey(value)){
				var list = keyValue[value];
				list.Add (key);
			}else{
				List<JSONObject> dataList = new List<JSONObject>();
				dataList.Add(key);
				keyValue.Add(value,dataList);
			}

			if(!gvl.ContainsKey(gid)){
				List<JSONObject> gvlist = new List<JSONObject>();
				gvl.Add(gid,gvlist);
			}
			gvl[gid].Add (data[keyName]);
		}
		if(gvl.Count>0){
			keyGroupValuesMap.Add(key,gvl);
		}
	}
}
