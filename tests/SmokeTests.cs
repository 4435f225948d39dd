using Xunit;
public class SmokeTests
{
    [Fact]
    public void Transition()
    {
        var s = new Session();
        string o = s.Run("load TransitionTesting1", "press K", "wait 1.2", "show");
        Assert.Contains("TransitionTesting2", o + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal("TransitionTesting2", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
