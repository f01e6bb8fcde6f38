// The rules that the jobs rest on: notifications, the pool, the best score, and when a push
// counts.
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
    /// <summary>
    /// Observer for the notification center: the center calls the method named after the
    /// notification, here on_test, and this keeps what it was passed.
    /// </summary>
    class Listener : MonoBehaviour
    {
        public VW_Notification received;

        void on_test(VW_Notification notification)
        {
            received = notification;
        }
    }

    [Fact]
    public void NotificationsReachTheObserversOfTheirNameOnly()
    {
        Game game = new Game().Do("wait 3");
        VW_NotificationCenter center = VW_NotificationCenter.DefaultCenter();
        VW_ScoreManager score = game.Menu.GetComponent<VW_ScoreManager>();
        Listener listener = new GameObject("Listener").AddComponent<Listener>();
        // An observer added for on_test receives the notification with its sender and its name.
        center.AddObserver(listener, "on_test");
        center.PostNotification(score, "on_test");
        Assert.Same(score, listener.received.sender);
        Assert.Equal("on_test", listener.received.name);
        // Of these three posts only on_peak_pass changes the score, from 0 to 1; touching a peak
        // does not lower it, and a name nobody observes is passed over.
        center.PostNotification(game.Menu, "on_peak_pass");
        center.PostNotification(game.Menu, "on_peak_touch");
        center.PostNotification(game.Menu, "on_nobody_listens");
        Assert.Equal(1, score.GetScore());
        // The menu's own handlers also run on posts: the sound click turns the icon off, and the
        // start click resets the score to 0 and brings up the prompt.
        center.PostNotification(game.Menu, "on_sound_on_click");
        Assert.Contains("SoundOffIcon", game.Screen);
        center.PostNotification(game.Menu, "on_start_click");
        Assert.Equal(0, score.GetScore());
        Assert.Contains("Click or Space to swim", game.Do("wait 0.1").Screen);
    }

    [Fact]
    public void SpawnerReusesPooledCopiesAndDestroysTheRest()
    {
        Game game = new Game().Do("wait 0.02");
        // Seabed blocks are pooled: a spawn gives a free copy not in the world, Destroy only
        // deactivates it, and the next spawn hands that same copy back; a further spawn returns a
        // block the world already holds.
        GameObject block = GameObject.Find("Spawner").GetComponent<VW_Spawner>().caches[0].prefab;
        GameObject free = VW_Spawner.Spawn(block, Vector3.zero, Quaternion.identity);
        Assert.DoesNotContain(free, game.World);
        VW_Spawner.Destroy(free);
        Assert.False(free.activeSelf);
        Assert.Same(free, VW_Spawner.Spawn(block, Vector3.zero, Quaternion.identity));
        Assert.Contains(VW_Spawner.Spawn(block, Vector3.zero, Quaternion.identity), game.World);

        // A coral is not pooled: Spawn places it at the given position, and Destroy removes it
        // only once the frame ends, so it still passes its bool test until a frame has run.
        GameObject coral = VW_Spawner.Spawn(VW_WorldInfo.Instance.Corals[0], Vector3.one, Quaternion.identity);
        Assert.True(coral.activeSelf);
        Assert.Equal("(1.00, 1.00, 1.00)", coral.transform.position.ToString());
        VW_Spawner.Destroy(coral);
        Assert.True(coral);
        game.Do("wait 0.02");
        Assert.False(coral);
    }

    [Fact]
    public void BestScoreIsSavedOnlyWhenBeatenAndReadBackAtTheNextLaunch()
    {
        // A fresh launch deletes the file, so the best is 0; 2 is then saved and read back by the
        // next launch.
        new Game();
        Assert.Equal(0, VW_SaveManager.LoadHighScore());
        VW_SaveManager.SaveHighScore(2);
        Game game = new Game(keepBest: true).Do("wait 0.02");
        VW_ScoreManager score = game.Menu.GetComponent<VW_ScoreManager>();
        Assert.Equal(2, score.GetHighScore());
        VW_NotificationCenter center = VW_NotificationCenter.DefaultCenter();
        // One pass then a reset makes a score of 1, below the best of 2, so the file still holds 2
        // at the next launch.
        center.PostNotification(score, "on_peak_pass");
        center.PostNotification(score, "on_game_reset");
        new Game(keepBest: true);
        Assert.Equal(2, VW_SaveManager.LoadHighScore());
        game = new Game(keepBest: true).Do("wait 0.02");
        score = game.Menu.GetComponent<VW_ScoreManager>();
        center = VW_NotificationCenter.DefaultCenter();
        // Three passes beat the best; it becomes 3 at once, and the next launch reads 3 without a
        // reset in between.
        for (int i = 0; i < 3; i++) center.PostNotification(score, "on_peak_pass");
        Assert.Equal(3, score.GetHighScore());
        new Game(keepBest: true);
        Assert.Equal(3, VW_SaveManager.LoadHighScore());
    }

    [Fact]
    public void PushesCountOnlyWhileSwimmingAndLessWhenRising()
    {
        // In the menu, Space leaves the fish at 30; after the start click, Space within the first
        // second, while the prompt shows, leaves it at 10.5 with no bubble sound.
        Game game = new Game().Do("wait 3", "key Space", "wait 0.1");
        Assert.Equal(30, game.Fish.position.y);
        game.Do("click 240 340", "wait 1", "key Space", "wait 0.1");
        Assert.Equal(10.5f, game.Fish.position.y);
        Assert.DoesNotContain("bubble", game.Printed);

        // After 2 seconds of falling, one push adds more upward speed than the next push made
        // while already rising.
        game.Do("wait 2");
        Rigidbody body = game.Fish.GetComponent<Rigidbody>();
        float falling = body.velocity.y;
        float fromFalling = game.Do("key Space", "wait 0.02").Fish.GetComponent<Rigidbody>().velocity.y - falling;
        float rising = body.velocity.y;
        Assert.True(game.Do("key Space", "wait 0.02").Fish.GetComponent<Rigidbody>().velocity.y - rising < fromFalling);
        // Five pushes with no frame between them keep the speed at most 8, with 0.01 of slack for
        // rounding.
        for (int i = 0; i < 5; i++)
        {
            game.Do("key Space");
            Assert.True(body.velocity.magnitude <= 8.01f);
        }

        // After death, neither Space nor a click plays the bubble sound.
        game.Until("PlayOneShot dead");
        int bubbles = game.Printed.Split('\n').Count(l => l.Contains("bubble"));
        game.Do("key Space", "click 450 100");
        Assert.Equal(bubbles, game.Printed.Split('\n').Count(l => l.Contains("bubble")));
    }

    [Fact]
    public void EscapeQuitsTheStandalonePlayer()
    {
        // Off the web player, Escape quits, and the world info instance is null afterwards.
        new Game().Do("wait 1", "key Escape");
        Assert.True(EngineHost.quit);
        Assert.Null(VW_WorldInfo.Instance);
    }
}
