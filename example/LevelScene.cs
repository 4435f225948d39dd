public static partial class Scenes
{
    static void Level(Host host) { Scenes.LevelLoader(host); }
}
