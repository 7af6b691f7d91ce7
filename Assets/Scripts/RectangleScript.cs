/*
 * Draws a textured quad whose rectangle and UVs come from area and uv, placed relative to a
 * camera. Awake destroys the object when PlatformConfig.RealRatio falls outside hideBelowRatio to
 * hideAboveRatio. Otherwise Awake builds the mesh and stores the editor transform. Start then
 * treats that stored transform as multiples of a base scale, offsets it by the camera's position
 * and rotation, and can add a black border object, which OnDestroy removes.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
public class RectangleScript : MonoBehaviour {
    public Rect area = new Rect(0, 0, 1, 1);
    public Rect uv = new Rect(0, 0, 1, 1);

    public bool UseCamScale = true;

    public Camera camera;

    public float hideAboveRatio = float.PositiveInfinity;
    public float hideBelowRatio = 0f;

    public bool NeedRepos = false;

    public bool AddInGameBlackPadding = false;

    private Mesh mesh;
    private Vector3 initScale;
    private Vector3 initPosition;
    private Quaternion initRotation;
    private GameObject blackPadding;

    public void Awake()
    {
        if (PlatformConfig.RealRatio > hideAboveRatio || PlatformConfig.RealRatio < hideBelowRatio)
        {
            Destroy(gameObject);
            return;
        }

        CreateQuad();
        // Captured before Start overwrites the transform, because Start needs the original values
        // as factors.
        initScale = transform.localScale;
        initPosition = transform.position;
        initRotation = transform.rotation;
    }
    
    public void Start()
    {        
        GetComponent<MeshFilter>().mesh = mesh;
        
        Vector3 baseScale;
        if (UseCamScale) 
        {
            // Half the view size, so ViewW 1024 and ViewH 768 give (512, 384, 1).
            baseScale = new Vector3(PlatformConfig.ViewW, PlatformConfig.ViewH, 1f) * 0.5f;
        }
        else
        {
            baseScale = new Vector3(256f, 768f, 1f);
        }

        transform.localScale = Vector3.Scale(initScale, baseScale);
        // Scales x and y by the base scale and shifts them by the camera position. The camera's z
        // is dropped and initPosition.z is kept. For example, initPosition (0.5, 0, 3) with base
        // (512, 384, 1) and camera x 0 gives (256, 0, 3).
        transform.position = Vector3.Scale(Vector3.Scale(initPosition, baseScale) + camera.transform.position, new Vector3(1, 1, 0)) + Vector3.forward * initPosition.z;

        if (NeedRepos)
        {
            transform.position += new Vector3(-transform.localScale.x / 3, 0, 0);
        }

        transform.rotation = initRotation * camera.transform.rotation;

        if (AddInGameBlackPadding)
        {
            blackPadding = Instantiate(AssetLoader.Load<Object>("BlackBorder")) as GameObject;

            blackPadding.transform.localScale = new Vector3(1024, 1024, 1);

            // The 1024-wide border extends outward: to the left of the quad on the left half of
            // the screen, and to the right otherwise.
            if(transform.position.x < Screen.width/2)
            {
                blackPadding.transform.position = new Vector3(transform.position.x + transform.localScale.x * 2 / 3 - blackPadding.transform.localScale.x / 2, -Screen.height / 2, transform.position.z);
            } else {
                blackPadding.transform.position = new Vector3(transform.position.x + transform.localScale.x * 2 / 3 + blackPadding.transform.localScale.x / 2, -Screen.height / 2, transform.position.z);
            }
        }
    }

    private void CreateQuad()
    {
        Vector3[] vertices = {
                new Vector3(area.xMax, area.yMax,0),
                new Vector3(area.xMax, area.yMin,0),
                new Vector3(area.xMin, area.yMax, 0),
                new Vector3(area.xMin, area.yMin, 0)
            };

        Vector2[] uvs =	 {
				new Vector2(uv.xMax, uv.yMax),
                                new Vector2(uv.xMax, uv.yMin),
				new Vector2(uv.xMin, uv.yMax),
				new Vector2(uv.xMin, uv.yMin)
			};

        // Triangles (0, 1, 2) and (2, 1, 3) share the edge between the two middle vertices and
        // together cover the rectangle.
        int[] triangles = { 0, 1, 2, 2, 1, 3 };

        mesh = new Mesh();
        mesh.vertices = vertices;
        mesh.uv = uvs;
        mesh.triangles = triangles;
    }

    void OnDestroy()
    {
        Destroy(blackPadding);
    }
}
