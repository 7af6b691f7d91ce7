using UnityEngine;

/// <summary>
/// Brings a click to the object under the mouse: when the button goes down, a ray is cast through
/// each camera in turn against the layers it shows, and the first collider hit gets OnHitByRayCast
/// (Button, CustomButton, RadioButton, MenuManager's name box, the thief). Every scene change
/// through LoadLevelHelper resets it; the first reset makes the object that casts the rays, kept
/// across scenes.
/// </summary>
public static class RayCasterManager
{
    private static GameObject mCaster;

    public static void OnLevelWasLoaded(int level)
    {
        if (mCaster == null)
        {
            mCaster = new GameObject("RayCasterManager");
            mCaster.AddComponent<RayCaster>();
            Object.DontDestroyOnLoad(mCaster);
        }
    }

    private static void CastRay()
    {
        foreach (Camera camera in Camera.allCameras)
        {
            RaycastHit hit;
            if (Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, float.PositiveInfinity, camera.cullingMask))
            {
                hit.collider.gameObject.SendMessage("OnHitByRayCast", SendMessageOptions.DontRequireReceiver);
                return;
            }
        }
    }

    private class RayCaster : MonoBehaviour
    {
        private void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                CastRay();
            }
        }
    }
}
