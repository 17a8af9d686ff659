using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Structural equality for JSONObject values, for use as a comparer in sets and dictionaries.
/// </summary>
public class JsonObjectEquality : IEqualityComparer<JSONObject>
{
    public JsonObjectEquality()
	{

	}

    public bool Equals(JSONObject x, JSONObject y)
    {
        if (x.type != y.type)
        {
            return false;
        }

        switch (x.type) 
        {
        case JSONObject.Type.NULL:
            return true;

        case JSONObject.Type.BOOL:
            return x.b == y.b;

        case JSONObject.Type.NUMBER:
            // Numbers match within 0.0001, so 1.00001 and 1.00008 compare equal.
            return Mathf.Abs((float)(x.n - y.n)) < 0.0001;

        case JSONObject.Type.STRING:
            return x.str == y.str;

        case JSONObject.Type.ARRAY:
            // Element order is ignored. Counts must match, then each element must appear in the
            // other list, compared by this same value equality.
            if (x.list.Count != y.list.Count)
                return false;
            foreach (JSONObject ax in x.list)
            {
                if(!y.list.Contains(ax, this))
                    return false;
            }
            foreach (JSONObject ay in y.list)
            {
                if (!x.list.Contains(ay, this))
                    return false;
            }
            return true;

        case JSONObject.Type.OBJECT:
            // Keys are checked from both sides, so a field present on only one side fails.
            foreach (string key in x.keys)
            {
				if (!y.HasField (key))
					return false;

				if (!Equals(x[key], y[key]))
					return false;
            }

			foreach (string key in y.keys)
            {
				if (!x.HasField (key))
					return false;

				if (!Equals(y[key], x[key]))
					return false;
            }

            return true;
        }

        return true;
    }

    public int GetHashCode(JSONObject obj) 
    {
        // Null hashes to 0.
        if (obj == null)
            return 0;

        // Values that Equals counts equal must hash alike. Numbers match within 0.0001 and arrays
        // and objects in any order, so beside the type only a string's text goes into the hash.
        if (obj.type == JSONObject.Type.STRING)
            return obj.str.GetHashCode();
        return (int)obj.type;
    }
}
