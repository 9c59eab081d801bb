/// <summary>
/// Play state shared by a level's controller and its game script.
/// </summary>
public static class Variables
{
    public static bool startGame;
    public static bool pauseOn;
    public static bool isZooming;
    public static bool isMovingZoomedImage;
}
