/// <summary>
/// One instance of T, made the first time it is asked for.
/// </summary>
public class Singletone<T> where T : class, new() {

	private static T _instance;

	public static T instance {
		get {
			if(_instance == null){ _instance = new T(); }
			return _instance;
		}
	}
}
