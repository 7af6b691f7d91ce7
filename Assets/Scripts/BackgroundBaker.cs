/*
 * Bakes a level's decor into background textures. OnDecorsLoaded starts a coroutine that waits for
 * the end of the frame and frees unused assets. It then builds one textured quad per decor
 * element, sorted by layer, under a temporary container. It renders these through prefab cameras
 * into textures, then destroys the container, the source background and itself, and frees assets
 * again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BackgroundBaker : MonoBehaviour 
{
	/// <summary>
	/// When this is null the coroutine builds and renders nothing and only writes its closing log
	/// line.
	/// </summary>
	public GameObject BackgroundGameObject;
	
	public IList<string> mDecorNames = new List<string>();
	
	IEnumerator doRenderLater()
    {
        yield return new WaitForEndOfFrame();

        GameObject background = BackgroundGameObject;
        if (background != null)
        {
            // Unused assets are unloaded and garbage collected before building; the coroutine
            // yields one frame at a time until the unload finishes.
            AsyncOperation op = Resources.UnloadUnusedAssets();
            while (!op.isDone)
                yield return null;
            System.GC.Collect();
            System.DateTime start = System.DateTime.Now;
			background.layer = LayerMask.NameToLayer("BackgroundAndDecor");

			// Ascending layer order sets creation order, and each layer also becomes depth below:
			// layer 0 stays at z 0, layer 3 goes to z -0.3.
			LevelElementFactory.DecorElements.Sort(delegate (LevelElementFactory.DecorElement l1, LevelElementFactory.DecorElement l2) {
				return l1.layer.CompareTo(l2.layer);
			});

			// generate a single GameObject with attached mesh  per SpriteManager, which refers to a spriteInfo
			// move all those SpriteInfos to the background GameObject, with their global positions and scale applied
			IDictionary<string, Material> materialMap = new Dictionary<string, Material>();
			GameObject decorContainer = new GameObject("DecorContainer");
			decorContainer.layer = LayerMask.NameToLayer("BackgroundAndDecor");
			
			foreach (LevelElementFactory.DecorElement item in LevelElementFactory.DecorElements) {
				SpriteInfo si = item.spriteInfo;
				
				string materialName = si.ManagerInfo.materialName;
				
				// Elements with the same material name share one Material, created once by
				// CreateMaterial.
				if (! materialMap.ContainsKey(materialName)) {
					materialMap[materialName] = si.ManagerInfo.CreateMaterial();
				}
				
				Material mat = materialMap[materialName];
				GameObject decorMeshGameObject = new GameObject();
				decorMeshGameObject.layer = LayerMask.NameToLayer("BackgroundAndDecor");
				decorMeshGameObject.transform.parent = decorContainer.transform;

                var pos = new Vector3(item.x, -item.y, item.layer * -0.1f);
                // Example on non-hi-def: x 7 becomes floor(3.5)*2 = 6 and y -5 becomes
                // ceil(-2.5)*2 = -4, so x snaps down and y snaps up to even values.
                if (!PlatformConfig.IsHiDef)
                {
                    //These align the sprites in the background to the corners of the screen on 2x resolution 
                    //environments in order to get prettier seams, they really aren't needed for the pyramid 
                    //background since we have a very small table of variables but I'll leave them just to be
                    //safe for now
                    pos.x = Mathf.Floor(pos.x * 0.5f) * 2;
                    pos.y = Mathf.Ceil(pos.y * 0.5f) * 2;
                }

				decorMeshGameObject.transform.Translate(pos);
				
				MeshFilter meshFilter = decorMeshGameObject.AddComponent<MeshFilter>();
				MeshRenderer meshRenderer = decorMeshGameObject.AddComponent<MeshRenderer>();
				Mesh mesh = meshFilter.mesh;
                meshRenderer.castShadows = false;
                meshRenderer.receiveShadows = false;
				meshRenderer.sharedMaterial = mat;
				
				// InitVertexInfo must run first: it gives the mesh four vertices before assigning
				// triangles that index up to 3. AddDecorMesh then replaces the vertices with the
				// same count, which keeps those indices valid.
				InitVertexInfo(mesh);
				AddDecorMesh(item, meshRenderer, mesh, decorMeshGameObject.transform);
			}
			
			// This is true in any editor, so editor runs take the iPhone branch; hi-def renders
			// prefab pairs 1 to 4, and other resolutions render only pair 5.
			bool isIphoneEditor = Application.isEditor;
			
            if (Application.platform == RuntimePlatform.IPhonePlayer || isIphoneEditor)
            {
				if (PlatformConfig.IsHiDef) {
					Render(1);
					Render(2);
					Render(3);
					Render(4);
				} else {
					Render(5);
				}
            }
			else
			{
			    // On other platforms, one camera renders into a 1024 square render texture, and
			    // its pixels are copied into a plain RGB texture on an instanced PC background
			    // material.
			    GameObject pcBackgound = Instantiate(AssetLoader.Load<GameObject>("Prefabs/BackgroundPC")) as GameObject;

			    Material material = Instantiate(AssetLoader.Load<Material>("Materials/BackgroundPC")) as Material;
			    pcBackgound.renderer.sharedMaterial = material;

			    Texture2D tex = new Texture2D(1024, 1024, TextureFormat.RGB24, false);
			    tex.filterMode = FilterMode.Bilinear;
				tex.anisoLevel = 0;
			    tex.wrapMode = TextureWrapMode.Clamp;
			    material.mainTexture = tex;
			
			    RenderTexture rt = new RenderTexture(1024, 1024, 1);
			    GameObject cameras = Instantiate(AssetLoader.Load<GameObject>("BackgroundRT/CameraRTPC")) as GameObject;

                if (GraphicUtils.IsDirect3D)
                    cameras.transform.Translate(0.5f, 0.5f, 0);

			    cameras.camera.targetTexture = rt;
			    // RenderDontRestore leaves rt as the active render target, so ReadPixels below
			    // copies the camera's output into tex.
			    cameras.camera.RenderDontRestore();

			    Rect pixelRect = cameras.camera.pixelRect;
			    tex.ReadPixels(pixelRect, 0, 0, false);
			    tex.Apply();

			    Destroy(cameras);

                if (Application.platform != RuntimePlatform.WindowsEditor)
                {
			        RenderTexture.active = null;
			        Destroy(rt);
                }
                else
                {
                    Debug.LogWarning("A render target was not released on purpose by the background baker in the Windows Editor.");
                }

                EclipseHandler.Instance().RegisterMaterial(material);
			}

			Destroy(decorContainer);
			Destroy(background);
			Destroy(gameObject);

            op = Resources.UnloadUnusedAssets();
            while (!op.isDone)
                yield return null;
            System.GC.Collect();

            System.DateTime end = System.DateTime.Now;
            Debug.Log("Durationof baking: " + ((end.Ticks - start.Ticks) / 10000.0f).ToString() + "ms");
            SpriteSet.DoPreloadInGame();
        }
        Debug.Log("START BACKING (END OF COROUTINE)");
    }

	/// <summary>
	/// Instantiates the BackgroundRT and CameraRT prefabs with the given index suffix and registers
	/// the target quad's material with EclipseHandler. It renders the camera once and destroys it,
	/// leaving the quad. On Android the result is read back into a new texture that replaces the
	/// material's main texture.
	/// </summary>
	public static void Render(int index)
	{
	    GameObject rt                   = Instantiate(AssetLoader.Load<GameObject>("BackgroundRT/BackgroundRT"  + index.ToString())) as GameObject;
	    GameObject cameras              = Instantiate(AssetLoader.Load<GameObject>("BackgroundRT/CameraRT"      + index.ToString())) as GameObject;
		
		EclipseHandler.Instance().RegisterMaterial (rt.renderer.sharedMaterial);

	    if (Application.platform == RuntimePlatform.Android)
        {
            cameras.camera.RenderDontRestore();

            Rect pixelRect = cameras.camera.pixelRect;

            Texture2D tex = new Texture2D(rt.renderer.sharedMaterial.mainTexture.width, rt.renderer.sharedMaterial.mainTexture.height, TextureFormat.RGB24, false);
            tex.filterMode = FilterMode.Bilinear;
            tex.wrapMode = TextureWrapMode.Clamp;
            tex.anisoLevel = 0;
            tex.ReadPixels(pixelRect, 0, 0, false);
            tex.Apply();

            rt.renderer.sharedMaterial.mainTexture = tex;
        }
        else
        {
            cameras.camera.Render();
        }
		
        Destroy(cameras);
		cameras = null;
	}

	
	public void OnDecorsLoaded(IList<string> managerList) {
		StartCoroutine(doRenderLater());
	}

	void Start() {
		if (ConfigSwitcher.LevelDesign.IsLevelEditor)
			Destroy(gameObject);
	}
	
	/// <summary>
	/// AddDecorMesh orders the vertices top-left, bottom-left, bottom-right, top-right, so
	/// triangles 0,3,1 and 3,2,1 cover the quad.
	/// </summary>
	void InitVertexInfo(Mesh mesh) {
		mesh.vertices = new Vector3[] 
		{
			Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero
		};
		
		mesh.colors = new Color[] 
		{
			Color.white, Color.white, Color.white, Color.white
		};
		
		mesh.triangles = new int[]
		{
			0, 3, 1, 3, 2, 1
		};
	}
	
	/// <summary>
	/// Builds the quad from the first spriteoid of the default animation and writes its UV corner
	/// and size back into that spriteoid. Size is the logical size times the manager scale,
	/// stretched by logicalToSize; the quad extends right and down from its aligned top-left.
	/// </summary>
	void AddDecorMesh(LevelElementFactory.DecorElement item, 
		MeshRenderer meshRenderer, Mesh mesh, Transform decorTransform) 
	{
		Texture texture = meshRenderer.sharedMaterial.mainTexture;
		
		Spriteoid spriteoid = item.spriteInfo.DefaultAnim.Spriteoids[0];
		Vector3 PIVOT_OFFSET = Vector3.zero;
		
		spriteoid.corner 	= PixelCoordToUVCoord(texture, spriteoid.pixelUV);
		spriteoid.size 		= PixelSpaceToUVSpace(texture, spriteoid.spriteSize);
		
		float width = spriteoid.logicalSize.x * item.spriteInfo.ManagerInfo.Scale;
		float height = spriteoid.logicalSize.y * item.spriteInfo.ManagerInfo.Scale;
		
		float toWidth = (spriteoid.logicalToSize.x) * width;
		float toHeight = (spriteoid.logicalToSize.y) * height;
		
		float offsetX = spriteoid.offset.x;
		float offsetY = spriteoid.offset.y;
		
		if (spriteoid.flip) {
			// Flip mirrors the horizontal offset: toWidth 40, width 20 and offsetX 5 give 40 - 5 -
			// 20 = 15.
			offsetX = toWidth - offsetX - width;
		} 
		
		float left   	= AlignPoint(-offsetX);
		float right  	= AlignPoint(left + toWidth);
		float top    	= AlignPoint(offsetY);
		float bottom	 = AlignPoint(top - toHeight);
		
		Vector3 topLeft 	 = new Vector3(left, top, 0);
		Vector3 bottomLeft  = new Vector3(left, bottom, 0);
        Vector3 bottomRight = new Vector3(right, bottom, 0);
		Vector3 topRight	 = new Vector3(right, top, 0);

		mesh.vertices = new Vector3[] {
			topLeft + PIVOT_OFFSET, bottomLeft + PIVOT_OFFSET, bottomRight + PIVOT_OFFSET, topRight + PIVOT_OFFSET
		};

		mesh.uv = new Vector2[] {
			spriteoid.corner + Vector2.up * spriteoid.size.y, spriteoid.corner, spriteoid.corner + Vector2.right * spriteoid.size.x, spriteoid.corner + spriteoid.size
		};
		
		mesh.RecalculateBounds();
	}
	
	
	Vector2 PixelSpaceToUVSpace(Texture texture, Vector2 xy)
	{
		float width = texture.width;
		float height = texture.height;
		
		return new Vector2(xy.x / width, xy.y / height);
	}
	
	/// <summary>
	/// Pixel y counts from the top and UV y from the bottom: on a 1024 texture, pixel (256, 256)
	/// becomes (0.25, 0.75).
	/// </summary>
	Vector2 PixelCoordToUVCoord(Texture texture, Vector2 xy)
	{
		Vector2 uv = PixelSpaceToUVSpace(texture, xy);
		uv.y = 1 - uv.y;
		return uv;
	}
	
	/// <summary>
	/// Hi-def floors to a whole unit; otherwise it floors to an even value: 7.5 gives floor(3.75)*2
	/// = 6, and -3 gives floor(-1.5)*2 = -4.
	/// </summary>
	static float AlignPoint(float v) {
		if (!PlatformConfig.IsHiDef)
			v = v * 0.5f;

		v = Mathf.Floor(v);
		
		if (!PlatformConfig.IsHiDef)
			v = v * 2;
		return v;
	}
}
