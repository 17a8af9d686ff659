// A stand-in for the Facebook SDK plugin, not the SDK: Init completes and Login signs in at once, and
// each request shows on standard output and is answered with a report of itself. Nothing leaves
// this machine.
using System;
using UnityEngine;

namespace Facebook {

	public enum HttpMethod { GET, POST }

	public class FBResult {
		public string Error;
		public string Text;
	}

	public static class FB {
		public static bool IsLoggedIn { get; private set; }

		public static void Init(Action onInitComplete){
			Debug.Log("FB.Init");
			onInitComplete();
		}

		public static void Login(string scope, Action<FBResult> callback){
			Debug.Log("FB.Login " + scope);
			IsLoggedIn = true;
			callback(new FBResult { Text = "logged in" });
		}

		public static void Logout(){
			Debug.Log("FB.Logout");
			IsLoggedIn = false;
		}

		public static void API(string query, HttpMethod method, Action<FBResult> callback, WWWForm form = null){
			string request = method + " " + query + (form == null ? "" : " " + string.Join(", ", form.fields));
			Debug.Log("FB.API " + request);
			callback(new FBResult { Text = request });
		}
	}
}
