// Stand-in for 2D Toolkit's sprite, text and animation components (tk2dBaseSprite, tk2dSprite,
// tk2dClippedSprite, tk2dSpriteAnimator, tk2dTextMesh, tk2dFontData). Nothing is drawn here; each
// component keeps what the scripts set (sprite name and id, colour, clip rectangle, text, font,
// playing clip) so the screen print and tests can read it.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Common part of the sprites. All sprites share one name table (the game's art is one collection
/// as far as the scripts can tell): a name gets the next free id the first time it is asked for,
/// so ids read from one sprite are valid on another (EraSelection.currentSprite is used that way).
/// </summary>
public class tk2dBaseSprite : MonoBehaviour
{
    static readonly List<string> names = new List<string>();
    static readonly object namesLock = new object();

    [SerializeField] int _spriteId = -1;
    [SerializeField] string _spriteName = "";
    public Color color = new Color(1f, 1f, 1f, 1f);

    public static int IdForName(string name)
    {
        lock (namesLock)
        {
            int id = names.IndexOf(name);
            if (id < 0) { names.Add(name); id = names.Count - 1; }
            return id;
        }
    }

    public static string NameForId(int id)
    {
        lock (namesLock)
        {
            return id >= 0 && id < names.Count ? names[id] : null;
        }
    }

    public int GetSpriteIdByName(string name)
    {
        return name == null ? -1 : IdForName(name);
    }

    public int spriteId
    {
        get { return _spriteId; }
        set
        {
            string name = NameForId(value);
            if (name == null)
                throw new System.ArgumentOutOfRangeException("value", "no sprite with id " + value);
            _spriteId = value;
            _spriteName = name;
        }
    }

    /// <summary>The sprite's name; the host sets it when it builds the scene.</summary>
    public string spriteName
    {
        get { return _spriteName; }
        set { spriteId = IdForName(value); }
    }

    public void SetSprite(int newSpriteId) { spriteId = newSpriteId; }

    public void SetSprite(string name) { spriteName = name; }
}

public class tk2dSprite : tk2dBaseSprite
{
}

/// <summary>A sprite shown only inside a rectangle of its own area (0..1 on each axis).</summary>
public class tk2dClippedSprite : tk2dBaseSprite
{
    public Vector2 clipTopRight = new Vector2(1f, 1f);
}

/// <summary>Plays a sprite animation clip; it keeps whether the clip plays.</summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
    /// <summary>The clip Play() starts, as the inspector would set it.</summary>
    public string defaultClipName = "";
    public bool Playing { get; private set; }

    public void Play() { Playing = true; }
}

/// <summary>A font of the toolkit; the scripts only hand it from the language table to text meshes.</summary>
public class tk2dFontData : MonoBehaviour
{
}

/// <summary>
/// A text label. It shows its text as soon as it is set (the toolkit redraws on change);
/// Commit() forces the redraw, which here has nothing more to do.
/// </summary>
public class tk2dTextMesh : MonoBehaviour
{
    [SerializeField] string _text = "";
    public tk2dFontData font;
    public Color color = new Color(1f, 1f, 1f, 1f);

    public string text
    {
        get { return _text; }
        set { _text = value ?? ""; }
    }

    public void Commit()
    {
    }
}
