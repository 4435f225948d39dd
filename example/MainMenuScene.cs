public static partial class Scenes
{
    static void MainMenu(Host host) { Scenes.LevelLoader(host); }
}
