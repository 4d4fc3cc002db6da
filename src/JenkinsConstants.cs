/*
 * Static build settings as mutable public strings: Android SDK and plugin paths, keystore
 * location, alias and passwords, an output folder and a build creator name.
 */
using pririto;

public class JenkinsConstants 
{
	public static string ANDROID_SDK_PATH = "/Users/Shared/Jenkins/android-sdk/sdk";
	public static string JARS_DIR = "Plugins/Android";
	
	public static string KEYSTORE_PATH = "/Users/Shared/Jenkins/Dropbox/mobile/APK/BlackJack.keystore";
	public static string KEYSTORE_ALIAS = "mobile_sudoku_key";
	
	public static string KEYSTORE_PASS = "<KEYSTORE_PASSWORD>";
	public static string ALIAS_PASS = "<ALIAS_PASSWORD>";
	
	public static string DROPBOX_FOLDER = "/Users/Shared/Jenkins/Dropbox/mobile/APK/Unity";
	
	public static string BUILD_CREATOR = "jenkins1";
}
