// Stand-in for the Facebook SDK for Unity, which no registry serves: only what src/ calls. IOSFacebook stands in for the
// native sign-in and the Graph API, with no network: Login signs the user in at once, API writes the post to the console.
using UnityEngine;

namespace Facebook;

public delegate void InitDelegate ();
public delegate void FacebookDelegate (FBResult result);

public enum HttpMethod { POST }
public enum IfNotExist { AddNew }

public class FBResult {
	public string Error;
}

public interface IFacebook {
	bool IsLoggedIn { get; }
	void Login (string scope, FacebookDelegate callback);
	void API (string query, HttpMethod method, FacebookDelegate callback, WWWForm formData);
}

public class FB {
	static IFacebook facebook;
	static InitDelegate onInitComplete;
	public static bool IsLoggedIn => facebook != null && facebook.IsLoggedIn;
	public static void Init (InitDelegate onInitComplete) {
		FB.onInitComplete = onInitComplete;
		FBComponentFactory.GetComponent<IOSFacebookLoader>(IfNotExist.AddNew);
	}
	public static void Login (string scope, FacebookDelegate callback) => facebook.Login(scope, callback);
	public static void API (string query, HttpMethod method, FacebookDelegate callback, WWWForm formData) => facebook.API(query, method, callback, formData);
	public abstract class CompiledFacebookLoader : MonoBehaviour {
		protected abstract IFacebook fb { get; }
		protected void Start () {
			facebook = fb;
			onInitComplete();
		}
	}
}

public class FBComponentFactory {
	public static T GetComponent<T> (IfNotExist ifNotExist) where T : MonoBehaviour, new() {
		GameObject facebook = GameObject.Find("Facebook") ?? new GameObject("Facebook");
		return facebook.GetComponent<T>() ?? facebook.AddComponent<T>();
	}
}

public class IOSFacebook : MonoBehaviour, IFacebook {
	public bool IsLoggedIn { get; private set; }
	public void Login (string scope, FacebookDelegate callback) {
		IsLoggedIn = true;
		Debug.Log("facebook signed in, " + scope);
		callback(new FBResult());
	}
	public void API (string query, HttpMethod method, FacebookDelegate callback, WWWForm formData) {
		Debug.Log("facebook " + method + " " + query + ": " + string.Join(", ", formData.fields));
		callback(new FBResult());
	}
}
