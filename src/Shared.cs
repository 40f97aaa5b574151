// The game's settings that outlive a scene.
public class Shared
{
    public static readonly Shared Instance = new Shared();

    public int mode;
    public int Steeringmode;
}
