/*
 * Builds a GUI matrix that fits a 1024x768 layout into the current screen while keeping its aspect
 * ratio, scaling to the tighter dimension and centring the result along the other one. Awake also
 * destroys three scene objects looked up by name.
 */
using UnityEngine;

public class FullScreenHandler : MonoBehaviour
{
    public static Matrix4x4 GuiMatrix
    {
        get
        {
            // 1.3333334 is 1024/768. Screens at least this wide scale by height and centre
            // horizontally. For example, 1920x1080 gives a scale of 1080/768 = 1.40625 and a
            // scaled width of 1440, so the x offset is (1920-1440)/2 = 240.
            if ((float)Screen.width / Screen.height >= 1.3333334f)
            {
                float scaleAll = Screen.height / 768f;
                Vector3 globalScaleVector = new Vector3(scaleAll, scaleAll, 1.0f);
                Vector3 globalTranslateVector = new Vector3
                                                (
                                                    (Screen.width - (scaleAll * 1024f)) * 0.5f,
                                                    0,
                                                    0
                                                );
                return Matrix4x4.TRS(globalTranslateVector, Quaternion.identity, globalScaleVector);
            }
            else
            {
                float scaleAll = Screen.width / 1024f;
                Vector3 globalScaleVector = new Vector3(scaleAll, scaleAll, 1.0f);
                Vector3 globalTranslateVector = new Vector3
                                                (
                                                    0,
                                                    (Screen.height - (scaleAll * 768f)) * 0.5f,
                                                    0
                                                );
                return Matrix4x4.TRS(globalTranslateVector, Quaternion.identity, globalScaleVector);
            }
        }
    }

    #region MonoBehaviour
    public void Awake()
    {
        /*
       * remove unused debug camera which is used in PC only.
       */
        GameObject.Destroy(GameObject.Find("PC Contour"));
        GameObject.Destroy(GameObject.Find("PC ContourCamera"));
        GameObject.Destroy(GameObject.Find("PC_Debug_IPhoneMask"));
    }
    #endregion
}
