/// <summary>
/// The second defender: the same behaviour as Defender, on its own prefab so PlayMatch can tell
/// the two apart.
/// </summary>
public class Defender2 : Defender {
}
