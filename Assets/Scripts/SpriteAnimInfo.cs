/// <summary>
/// An animation of a sprite: its name, its length in seconds and its frames.
/// </summary>
public class SpriteAnimInfo
{
    public string Name;
    public float Length;
    public Spriteoid[] Spriteoids;

    public SpriteAnimInfo(string name, float length, Spriteoid[] spriteoids)
    {
        Name = name;
        Length = length;
        Spriteoids = spriteoids;
    }
}
