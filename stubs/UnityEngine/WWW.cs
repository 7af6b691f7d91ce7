// Stand-in for the Unity engine: WWW reads local files at once (file://, and jar:file://<dataPath>!/assets/<file> from Assets/StreamingAssets); any other address ends with an error, as there is no network.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public sealed class WWW : IDisposable
    {
        readonly byte[] data;
        readonly string url;

        public WWW(string url)
        {
            this.url = url;
            string jar = "jar:file://" + Application.dataPath + "!/assets/";
            string path = url.StartsWith(jar) ? Path.Combine(Application.dataPath, "StreamingAssets", url.Substring(jar.Length))
                : url.StartsWith("file://") ? url.Substring("file://".Length) : null;
            if (path == null)
            {
                error = "Couldn't resolve host name: there is no network";
            }
            else if (!File.Exists(path))
            {
                error = "Couldn't open file " + path;
            }
            else
            {
                data = File.ReadAllBytes(path);
            }
        }

        public bool isDone { get { return true; } }
        public string error { get; }
        public byte[] bytes { get { return data ?? new byte[0]; } }

        /// <summary>The content as text (UTF-8, or as its byte-order mark says).</summary>
        public string text
        {
            get
            {
                if (data == null)
                {
                    return "";
                }
                using (StreamReader reader = new StreamReader(new MemoryStream(data), Encoding.UTF8, true))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>A placeholder texture named after the file, with the size a PNG header gives.</summary>
        public Texture2D texture
        {
            get
            {
                bool png = data != null && data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G';
                return new Texture2D(png ? BigEndian(16) : 8, png ? BigEndian(20) : 8) { name = Path.GetFileNameWithoutExtension(url) };
            }
        }

        int BigEndian(int at)
        {
            return (data[at] << 24) | (data[at + 1] << 16) | (data[at + 2] << 8) | data[at + 3];
        }

        public void Dispose()
        {
        }
    }
}
