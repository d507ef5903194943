// Stands in for the China Unicom IAP plug-in's native-helper interface: what ChinaunicomIAPAndroid needs of the
// helper that ChinaunicomIAP implements (create the Java plug-in object, call it, or call one method by JNI signature).
public interface IChinaunicomIAPNativeHelper
{
	void CreateInstance(string className, string instanceMethod);
	void Call(string methodName, params object[] args);
	void Call(string methodName, string signature, object arg);
}
