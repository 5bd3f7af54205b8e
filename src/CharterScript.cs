/// <summary>
/// Drives a traffic car forward at speed while enabled, as movemwnt walks a child.
/// </summary>
public class CharterScript : movemwnt {
}
