/*
 * Starts level 1-1 through Host and checks that the run passes through the listed states in order
 * and that the screen shows the starting counters.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void LevelStartsThroughPresentationToGame()
    {
        using var host = new Host();
        string output = host.Run("level_1-1", "wait 12;screen");
        Assert.DoesNotContain("error:", output);
        string[] states = { "LOADING", "EVENT_ANIMATION", "CREATE_BALL", "PRE_GAME", "GAME" };
        int at = 0;
        foreach (string state in states)
        {
            // Each search starts where the previous state was found, and the newlines require the
            // state as a whole line, so a state out of order or matched only inside a longer name
            // fails.
            at = output.IndexOf("\n" + state + "\n", at);
            Assert.True(at >= 0, state);
        }
        Assert.Contains("[screen] textStars: 0", output);
        Assert.Contains("[screen] textMiniStars: 0/3", output);
        Assert.Contains("[screen] textKO: x 3", output);
    }
}
