using Xunit;

public class SmokeTests : GameTest
{
    [Fact]
    public void FirstRunShowsTheCategoryScreen()
    {
        string screen = Run("wait 3");
        Assert.Contains("MyStoryCategoryUI/Container/music_sprite: start", screen);
        Assert.True(MyStoryCategoryUI.instance.Container.gameObject.activeSelf);
    }
}
