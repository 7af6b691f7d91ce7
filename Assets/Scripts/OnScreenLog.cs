/*
 * Fans Unity log output and MonoBehaviour events out to a list of loggers behind a private
 * interface. Awake adds a FileLogger, which deletes the previous log file, writes a device summary
 * and then appends every message. Start destroys the GUIText objects the on-screen logger uses
 * and, if any logger exists, registers HandleLog as the log callback. The OnScreen logger shows
 * the last ten messages plus free-memory and texture-memory statistics in shadowed labels, using
 * GetTextureMemory for the texture estimate.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class OnScreenLog : MonoBehaviour
{
	private interface Logger
	{
		void HandleLog(string logString, string stackTrace, LogType type);
		void OnLevelWasLoaded(int level);
		void Update();
		void OnApplicationQuit();
	}
	
	private class OnScreen : Logger
	{
		private GUIText label;
		private GUIText labelShadow;
		private GUIText labelStat;
		private GUIText labelStatShadow;
		
		private Queue<string> lines = new Queue<string>();
		
		private double maxMemory;
		private double minMemory = double.MaxValue;
		private int maxTexMem;
		
		/// <summary>
		/// Needs objects named LogConsoleShadow, LogStats and LogStatsShadow with GUIText
		/// components; if any is absent, Find returns null and the constructor throws.
		/// </summary>
		public OnScreen(OnScreenLog osl)
		{
			label = osl.gameObject.GetComponent<GUIText>();
			labelShadow = GameObject.Find("LogConsoleShadow").GetComponent<GUIText>();
			labelStat = GameObject.Find("LogStats").GetComponent<GUIText>();
			labelStatShadow = GameObject.Find("LogStatsShadow").GetComponent<GUIText>();
			
			labelShadow.text = label.text = string.Empty;
			labelStatShadow.text = labelStat.text = string.Empty;
		}
		
		public void HandleLog(string logString, string stackTrace, LogType type)
		{
			// Tags each line by severity, e.g. a warning "low fps" becomes "!!! low fps" and an
			// exception becomes "[Exception] ...".
			switch(type)
			{
			case LogType.Error:
				logString = "### " + logString;
				break;
			case LogType.Warning:
				logString = "!!! " + logString;
				break;
			case LogType.Log:
				logString = "--- " + logString;
				break;
			default:
				logString = "[" + type.ToString() + "] " + logString;
				break;
			}
			lines.Enqueue (logString);
			// Keeps only the ten newest lines, so the eleventh message drops the oldest; the whole
			// text is rebuilt and copied to the shadow label.
			if(lines.Count > 10)
				lines.Dequeue();
			
			StringBuilder builder = new StringBuilder();
			foreach(string s in lines)
				builder.AppendLine(s);
			labelShadow.text = label.text = builder.ToString();
		}
		
		public void OnLevelWasLoaded(int level)
		{
			label.material.color = Color.yellow;
			labelShadow.material.color = Color.black;
			labelStat.material.color = Color.yellow;
			labelStatShadow.material.color = Color.black;
		}
		
		public void Update()
		{
			// Bytes to megabytes, e.g. 52428800 shows as 50.000. Min and max cover the whole
			// session, and minMemory starts at double.MaxValue so the first sample replaces it.
			double curFreeMemMB = MemoryBinding.AvailableMemory/(1024.0*1024.0);
			maxMemory = Math.Max(curFreeMemMB,maxMemory);
			minMemory = Math.Min(curFreeMemMB,minMemory);
			
			int textureMemory = GetTextureMemory();
			maxTexMem = Math.Max(textureMemory,maxTexMem);
			
			labelStatShadow.text = labelStat.text = string.Format("Current Free Memory: {0,8:0.000} MB\n" +
			                                                      " Lowest Free Memory: {1,8:0.000} MB\n" +
			                                                      "Highest Free Memory: {2,8:0.000} MB\n\n" +
			                                                      "Current Texture Memory: {3,8:0.0} MB\n" +
			                                                      "Highest Texture Memory: {4,8:0.0} MB\n",
			                                          curFreeMemMB,
			                                          minMemory,
			                                          maxMemory,
			                                          textureMemory/(1024.0*1024.0),
			                                          maxTexMem/(1024.0*1024.0)
			                                         );
		}
		
		public void OnApplicationQuit()
		{
		}
	}
	
	private class FileLogger : Logger
	{
		/// <summary>
		/// Resolved once, when the type is first used; the editor writes to its own file name.
		/// </summary>
		private static readonly string fileName = PlatformConfig.GameSavePath + (Application.isEditor ? "/output_log_editor.txt" : "/output_log.txt");
		
		public FileLogger()
		{
			// Each run starts with an empty file; if deletion fails, new text is appended to what
			// remains.
			if(System.IO.File.Exists(fileName))
			{
				try
				{
					System.IO.File.Delete(fileName);	
				}
				catch(Exception)
				{}
			}
			LogMachine();
		}
		
		private void LogMachine()
		{
			StringBuilder sb = new StringBuilder(200);
			sb.Append("Starts: "+DateTime.Now.ToString());
			sb.Append("\noperatingSystem: "); sb.Append(SystemInfo.operatingSystem);
			sb.Append("\nsystemMemorySize: "); sb.Append(SystemInfo.systemMemorySize);
			sb.Append("\nprocessorCount: "); sb.Append(SystemInfo.processorCount);
			sb.Append("\ngraphicsDeviceVendor: "); sb.Append(SystemInfo.graphicsDeviceVendor);
			sb.Append("\ngraphicsDeviceName: ");sb.Append(SystemInfo.graphicsDeviceName);
			sb.Append("\ngraphicsDeviceID: ");sb.Append(SystemInfo.graphicsDeviceID);
			sb.Append("\ngraphicsMemorySize: ");sb.Append(SystemInfo.graphicsMemorySize);
			sb.Append("\ngraphicsPixelFillrate: "); sb.Append(SystemInfo.graphicsPixelFillrate);
			sb.Append("\ngraphicsShaderLevel: "); sb.Append(SystemInfo.graphicsShaderLevel);
			sb.Append("\nsupportsImageEffects: "); sb.Append(SystemInfo.supportsImageEffects);
			sb.Append("\nsupportsRenderTextures: "); sb.Append(SystemInfo.supportsRenderTextures);
			sb.Append("\nsupportsShadows: "); sb.Append(SystemInfo.supportsShadows);
			sb.Append("\nsupportsVertexPrograms: "); sb.Append(SystemInfo.supportsVertexPrograms);
			sb.Append("\n-------------------------------------\n\n");
			AppendText(sb.ToString());
		}
		
		public void HandleLog(string logString, string stackTrace, LogType type)
		{
			string text = string.Empty;
			// Plain Log entries omit the stack trace. Other types add it with every line
			// tab-indented; placeholder {3} is the time of day and {2} the indented trace.
			if(type == LogType.Log)
			{
				text = string.Format("{0}: {1} at {2}\n\n", type.ToString(), logString, DateTime.Now.TimeOfDay.ToString());
			}
			else
			{
				text = string.Format("{0}: {1} at {3}\n\t{2}\n", type.ToString(), logString, stackTrace.Replace("\n","\n\t"), DateTime.Now.TimeOfDay.ToString());
			}
			AppendText(text);
		}
		
		public void OnLevelWasLoaded(int level)
		{
		}
		
		public void Update()
		{
		}
		
		public void OnApplicationQuit()
		{
		}
		
		/// <summary>
		/// Write errors are swallowed, so a failing file never throws back into Unity's log
		/// callback.
		/// </summary>
		private void AppendText(string text)
		{
			try
			{
				System.IO.File.AppendAllText(fileName,text);
			}catch(Exception)
			{}
		}
	}
	
	private List<Logger> mLogger = new List<Logger>();
	
	void InitLoggers()
	{
		// Removes the on-screen console objects, leaving the file logger added in Awake.
		Destroy(gameObject.GetComponent<GUIText>());
		Destroy(GameObject.Find("LogConsoleShadow"));
		Destroy(GameObject.Find("LogStats"));
		Destroy(GameObject.Find("LogStatsShadow"));
	}
	
	void Awake()
	{
		mLogger.Add(new FileLogger());
	}
	
	void Start()
	{
		InitLoggers();
		// Registers for log messages only when at least one logger exists; otherwise the whole
		// object is destroyed.
		if(mLogger.Count == 0)
		{
			Destroy(gameObject);
		}
		else
		{
			Application.RegisterLogCallback(HandleLog);
		}
	}
	
	private void HandleLog(string logString, string stackTrace, LogType type)
	{
		foreach(var logger in mLogger)
		{
			logger.HandleLog(logString, stackTrace, type);
		}
	}
	
	public void OnLevelWasLoaded(int level)
	{
		foreach(var logger in mLogger)
		{
			logger.OnLevelWasLoaded(level);
		}
	}
	
	void Update()
	{
		foreach(var logger in mLogger)
		{
			logger.Update();
		}
	}
	
	
	void OnApplicationQuit()
	{
		foreach(var logger in mLogger)
		{
			logger.OnApplicationQuit();
		}	
	}
	
	/// <summary>
	/// Estimates bytes for every distinct main texture of enabled renderers; the sets count a
	/// shared texture once.
	/// </summary>
	private static int GetTextureMemory()
	{
		UnityEngine.Object[] renderers = FindObjectsOfType(typeof(Renderer));
		HashSet<Texture2D> TextureSet = new HashSet<Texture2D>();
		HashSet<RenderTexture> RenderSet = new HashSet<RenderTexture>();
		int memory = 0;
		foreach(var found in renderers)
		{
			var ren = found as Renderer;
			if(!ren.enabled)
			{
				continue;
			}
			foreach(var mat in ren.materials)
			{
				// Materials without _MainTex are skipped, so textures bound only to other
				// properties are not counted.
				if(!mat.HasProperty("_MainTex"))
				{
					continue;
				}
				Texture t = mat.GetTexture("_MainTex");
				Texture2D tex2d = t as Texture2D;
				RenderTexture renderTexture = t as RenderTexture;
				if(tex2d != null)
				{
					TextureSet.Add (tex2d);	
				}
				if(renderTexture != null)
				{
					RenderSet.Add(renderTexture);	
				}
			}
		}
		foreach(var tex in TextureSet)
		{
			int count = tex.width*tex.height;
			int bitPP = GetBitsPerPixel(tex.format);
			// Bits rounded up to whole bytes: a 1024x1024 RGBA32 texture gives 4194304 bytes, and
			// a 3x3 PVRTC_RGB2 gives (18+7)/8 = 3.
			int size = (count*bitPP+7)/8;
			memory += size;
		}
		
		foreach(var tex in RenderSet)
		{
			int count = tex.width*tex.height;
			int bitPP = GetBitsPerPixel(tex.format);
			int size = (count*bitPP+7)/8;
			memory += size;
		}
		// Adds one third, the share a full mip chain adds to a base level (1 + 1/4 + 1/16 ...
		// approaches 4/3), to every texture alike; 4194304 becomes 5592405.
		memory += memory/3;
		return memory;
	}
	
	/// <summary>
	/// ARGBHalf is four 16-bit channels; Depth and unlisted formats count as zero bytes and log an
	/// error.
	/// </summary>
	private static int GetBitsPerPixel(RenderTextureFormat format)
	{
		switch(format)
		{
		case RenderTextureFormat.ARGB32: return 32;
		case RenderTextureFormat.ARGBHalf: return 64;
		case RenderTextureFormat.Depth:
			Debug.LogError("Can't handle Depth render texture");
			return 0;
        default:
            Debug.LogError("Unknown texture format: " + format);
            return 0;
		}
	}
	
	/// <summary>
	/// Compressed formats use their per-pixel block rate, e.g. DXT1 at 4 and DXT5 at 8; unlisted
	/// formats count as zero and log an error.
	/// </summary>
	private static int GetBitsPerPixel(TextureFormat format)
	{
		switch (format)
	    {
    	case TextureFormat.RGBA32: return 32;
	    case TextureFormat.ARGB32: return 32;
	    case TextureFormat.RGB24 :return 24;
	    case TextureFormat.RGB565: return 16;
	    case TextureFormat.ARGB4444: return 16;
	    case TextureFormat.Alpha8: return 8;
	    case TextureFormat.PVRTC_RGBA4: return 4;
	    case TextureFormat.PVRTC_RGB4: return 4;
	    case TextureFormat.PVRTC_RGBA2: return 2;
	    case TextureFormat.PVRTC_RGB2: return 2;
	    case TextureFormat.DXT5: return 8;
	    case TextureFormat.DXT1: return 4;
	    case TextureFormat.ETC_RGB4: return 4;
	    default:
		        Debug.LogError("Unknown texture format: " + format);
		        return 0;
	    }
	}
}
