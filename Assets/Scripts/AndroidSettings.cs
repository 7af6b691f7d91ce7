using UnityEngine;


/// <summary>
/// Android platform-specific settings.
/// </summary>
public class AndroidSettings : MobileSettings
{
	public EditorEnums.AndroidTargetGraphics targetGraphics;							// specifies target graphics
	public EditorEnums.AndroidSdkVersions sdkVersions;						// specifies SDK version
	public EditorEnums.AndroidTargetDevice targetDevice;						// specifies target device

	/// <summary>
	/// Off by default, so builds are full standalone unless this is enabled.
	/// </summary>
	public bool useLoader=false;					// builds APK loader instead of full standalone
	/// <summary>
	/// Any Unity asset can be assigned here; nothing in this class checks that it is a manifest.
	/// </summary>
	public UnityEngine.Object standaloneManifest;
	public UnityEngine.Object loaderManifest;
	public string DownloadPath;
	public string SplittedApkPrefixName;
}
