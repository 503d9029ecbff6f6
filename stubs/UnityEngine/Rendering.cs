// Stand-in for Unity's rendering, animation, particle and legacy text/GUI types. There is no graphics
// device: renderers, materials, textures, sprites, animators, animations, particles and texts hold
// their state so it can be read back; animations "play" by printing a line and tracking time.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
  /// <summary>Colour and main-texture placement of a renderer's shader (_Color, _MainTex).</summary>
  public class Material : Object
  {
    public Color color = Color.white;
    public Vector2 mainTextureOffset = Vector2.zero;
    public Vector2 mainTextureScale = Vector2.one;
    internal Renderer instanceOwner;

    internal Material() { name = "Default-Material"; }

    public Material(Material source)
    {
      name = source.name;
      color = source.color;
      mainTextureOffset = source.mainTextureOffset;
      mainTextureScale = source.mainTextureScale;
    }

    // Like Unity, a property the shader lacks is ignored.
    public void SetColor(string propertyName, Color value)
    {
      if (propertyName == "_Color") color = value;
    }

    public void SetTextureOffset(string propertyName, Vector2 value)
    {
      if (propertyName == "_MainTex") mainTextureOffset = value;
    }

    public void SetTextureScale(string propertyName, Vector2 value)
    {
      if (propertyName == "_MainTex") mainTextureScale = value;
    }
  }

  /// <summary>Draws its object with a shared material; reading material gives it its own copy first.</summary>
  public class Renderer : Component
  {
    public Material sharedMaterial = new Material();
    public string sortingLayerName = "Default";

    public Material material
    {
      get
      {
        if (sharedMaterial.instanceOwner != this)
        {
          sharedMaterial = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)", instanceOwner = this };
        }
        return sharedMaterial;
      }
      set { sharedMaterial = value; }
    }
  }

  /// <summary>Draws a sprite tinted by color.</summary>
  public class SpriteRenderer : Renderer
  {
    public Sprite sprite;
    public Color color = Color.white;
  }

  /// <summary>Base of textures: a size in pixels.</summary>
  public class Texture : Object
  {
    public int width { get; protected set; }
    public int height { get; protected set; }
  }

  /// <summary>A blank RGBA image; ReadPixels copies the (blank, black) screen; EncodeToPNG gives real PNG bytes.</summary>
  public class Texture2D : Texture
  {
    readonly byte[] pixels;

    public Texture2D(int width, int height)
    {
      this.width = width;
      this.height = height;
      pixels = new byte[width * height * 4];
    }

    public void ReadPixels(Rect source, int destX, int destY)
    {
      for (int y = 0; y < (int)source.height; y++)
      {
        for (int x = 0; x < (int)source.width; x++)
        {
          int px = destX + x, py = destY + y;
          if (px < 0 || py < 0 || px >= width || py >= height) continue;
          int i = (py * width + px) * 4;
          pixels[i] = pixels[i + 1] = pixels[i + 2] = 0;
          pixels[i + 3] = 255;
        }
      }
    }

    public void Apply() { }

    public byte[] EncodeToPNG()
    {
      // Rows go top first in a PNG; Unity's row 0 is the bottom one. Each row starts with filter 0.
      MemoryStream raw = new MemoryStream();
      using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
      {
        for (int y = height - 1; y >= 0; y--)
        {
          z.WriteByte(0);
          z.Write(pixels, y * width * 4, width * 4);
        }
      }
      MemoryStream png = new MemoryStream();
      png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
      byte[] header = new byte[13];
      PutInt(header, 0, width);
      PutInt(header, 4, height);
      header[8] = 8;
      header[9] = 6;
      WriteChunk(png, "IHDR", header);
      WriteChunk(png, "IDAT", raw.ToArray());
      WriteChunk(png, "IEND", new byte[0]);
      return png.ToArray();
    }

    static void PutInt(byte[] b, int at, int v)
    {
      b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
    }

    static void WriteChunk(Stream s, string type, byte[] data)
    {
      byte[] chunk = new byte[data.Length + 12];
      PutInt(chunk, 0, data.Length);
      Encoding.ASCII.GetBytes(type, 0, 4, chunk, 4);
      Buffer.BlockCopy(data, 0, chunk, 8, data.Length);
      uint crc = 0xFFFFFFFF;
      for (int i = 4; i < data.Length + 8; i++)
      {
        crc ^= chunk[i];
        for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
      }
      PutInt(chunk, data.Length + 8, (int)~crc);
      s.Write(chunk, 0, chunk.Length);
    }
  }

  /// <summary>A part of a texture shown in world units (pixelsPerUnit pixels make one unit).</summary>
  public class Sprite : Object
  {
    public Texture2D texture { get; private set; }
    public Rect rect { get; private set; }
    public Bounds bounds { get; private set; }

    Sprite() { }

    public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
    {
      Vector3 size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f);
      Vector3 center = new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0f);
      return new Sprite { texture = texture, rect = rect, bounds = new Bounds(center, size) };
    }
  }

  /// <summary>A particle effect: holds whether it is playing.</summary>
  [RequireComponent(typeof(Renderer))]
  public class ParticleSystem : Component
  {
    public bool isPlaying { get; private set; }

    public void Play() { isPlaying = true; }

    public void Stop() { isPlaying = false; }
  }

  /// <summary>Unity's legacy particle emitter; the scripts only reach its renderer.</summary>
  public class ParticleEmitter : Component
  {
  }

  /// <summary>State-machine animation: holds its parameters and the last state played.</summary>
  public class Animator : Behaviour
  {
    readonly Dictionary<string, bool> mBools = new Dictionary<string, bool>();

    public void Play(string stateName)
    {
      Host.Print("[animation] " + name + " " + stateName);
    }

    /// <summary>Sets a bool parameter; a change is printed, as the state it leads to would show.</summary>
    public void SetBool(string name, bool value)
    {
      if (GetBool(name) != value) Host.Print("[animation] " + this.name + " " + name + "=" + value);
      mBools[name] = value;
    }

    public bool GetBool(string name) { return mBools.TryGetValue(name, out bool v) && v; }
  }

  /// <summary>A placeholder animation clip with a name and a length in seconds.</summary>
  public class AnimationClip : Object
  {
    public float length = 1f;
  }

  /// <summary>Playback of one clip in a legacy Animation: time in seconds (scaled), enabled until the clip's end.</summary>
  public class AnimationState
  {
    public AnimationClip clip;
    float mTime;
    float mSince;
    bool mEnabled;

    float Running { get { return mTime + Time.time - mSince; } }

    public float time
    {
      get { return mEnabled ? Math.Min(Running, clip.length) : mTime; }
      set { mTime = value; mSince = Time.time; }
    }

    public bool enabled
    {
      get { return mEnabled && Running < clip.length; }
      set { time = time; mEnabled = value; }
    }
  }

  /// <summary>Legacy animation: plays its clip by printing a line; the clip's time runs on while it plays.</summary>
  public class Animation : Behaviour
  {
    public AnimationClip clip;
    readonly Dictionary<string, AnimationState> mStates = new Dictionary<string, AnimationState>();

    public AnimationState this[string name]
    {
      get
      {
        if (!mStates.ContainsKey(name) && clip != null && clip.name == name)
        {
          mStates[name] = new AnimationState { clip = clip };
        }
        return mStates.TryGetValue(name, out AnimationState s) ? s : null;
      }
    }

    public bool Play()
    {
      if (clip == null) return false;
      AnimationState s = this[clip.name];
      s.time = 0f;
      s.enabled = true;
      Host.Print("[animation] " + name + " " + clip.name);
      return true;
    }

    public void Rewind()
    {
      foreach (AnimationState s in mStates.Values) s.time = 0f;
    }

    public void Sample() { }
  }

  /// <summary>A 3D text in the world.</summary>
  public class TextMesh : Component
  {
    public string text = "";
  }

  /// <summary>Unity's legacy screen text.</summary>
  public class GUIText : Behaviour
  {
    public string text = "";
  }

  /// <summary>The look of the immediate-mode GUI.</summary>
  public class GUISkin : Object
  {
  }

  /// <summary>Unity's immediate-mode GUI, used only inside OnGUI.</summary>
  public static class GUI
  {
    public delegate void WindowFunction(int id);

    public static GUISkin skin;
    public static Matrix4x4 matrix = Matrix4x4.identity;

    public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
    {
      func(id);
      return clientRect;
    }
  }
}
