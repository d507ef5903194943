// Stands in for the China Mobile IAP plug-in's native-helper interface: what ChinamobileIAPAndroid needs of the
// helper that ChinamobileIAP implements (create the Java plug-in object, call it).
public interface IChinamobileIAPNativeHelper
{
	void CreateInstance(string className, string instanceMethod);
	void Call(string methodName, params object[] args);
}
