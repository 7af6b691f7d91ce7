/*
 * Picks an iPad or iPhone camera type and sets the camera's orthographic size or field of view
 * from PlatformConfig's view dimensions. Awake records the instance as LastInstance, chooses the
 * type and applies the settings. Under Direct3D it also offsets the camera by half a unit. Update
 * reapplies the settings whenever PlatformCamera differs from the value seen on the previous
 * frame.
 */
using System.Linq;
using UnityEngine;

public class AutoAdjustingCamera : MonoBehaviour
{
    public CameraType PlatformCamera = CameraType.iPhoneCamera;
    public static AutoAdjustingCamera LastInstance { get; private set; }

    CameraType mPreviousCameraType;

    void Awake()
    {
        LastInstance = this;

        mPreviousCameraType = PlatformCamera;

        // In the Windows or OSX editor, the inspector's PlatformCamera is kept unless
        // ConfigSwitcher.UseIOSCamera is set; elsewhere it is chosen from the screen ratio.
        if (ConfigSwitcher.UseIOSCamera
            || (Application.platform != RuntimePlatform.WindowsEditor
                && Application.platform != RuntimePlatform.OSXEditor))
        {
            if (PlatformConfig.RatioEnum == PlatformConfig.Ratio.iPad)
            {
                SetupIPadCamera();
            }
            else
            {
                SetupIPhoneCamera();
            }
        }

        AdjustCameraSettings();


        if (GraphicUtils.IsDirect3D)
        {
            transform.Translate(0.5f, -0.5f, 0);
        }
    }

    void SetupIPadCamera()
    {
        PlatformCamera = CameraType.iPadCamera;
    }

    void SetupIPhoneCamera()
    {
        PlatformCamera = CameraType.iPhoneCamera;
    }

    public enum CameraType
    {
        iPhoneCamera,
        iPadCamera
    }

	void Update()
    {
        if (PlatformCamera != mPreviousCameraType)
        {
            AdjustCameraSettings();
        }

        mPreviousCameraType = PlatformCamera;
    }

    void AdjustCameraSettings()
    {
        Camera myCamera = this.camera;

        float h = PlatformConfig.ViewH;
        float w = PlatformConfig.ViewW / PlatformConfig.RealRatio;

        if (myCamera.orthographic)
        {
            // Half the larger of height and ratio-adjusted width, so both fit; e.g. h 640 and w
            // 480 give 320.
            myCamera.orthographicSize = Mathf.Max(h, w) * 0.5f;
        }
        else
        {
            const int MAX_HEIGHT = 640;
            const int MIN_HEIGHT = 512;
            const int DIFF_HEIGHT = MAX_HEIGHT - MIN_HEIGHT;

            const float baseFov = 60.0f;

            // NOTE: HACK, there is no definite way to scale with the iphone camera, so I am just using 
            // height here for now...
            float wf = Mathf.Max(h, w) - MAX_HEIGHT;
            // d is 0 at height 640 and -1 at 512, giving 60 and 50 degrees; e.g. 704 gives d 0.5
            // and 65 degrees.
            float d = wf / DIFF_HEIGHT;
            myCamera.fieldOfView = baseFov + (10.0f * d);
        }
    }
}
