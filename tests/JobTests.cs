// One test for each job of the game, played through the example's scene.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests
{
    [Fact]
    public void MainMenuButtonsSlideInAtLaunch()
    {
        Game game = new Game().Do("wait 0.02");
        // After one 0.02-second wait the start button is at x 910, the full screen width, so it
        // sits just past the right edge; at 1.22 seconds the exit button has still not moved, so
        // it comes in later than the start button.
        Assert.Contains("StartButton (x:910.00", game.Screen);
        Assert.Contains("ExitButton (x:910.00", game.Do("wait 1.2").Screen);
        // By 3.72 seconds every button is in place, the background fills the whole 910 by 512
        // screen, and the icon's name shows sound is on at launch.
        string screen = game.Do("wait 2.5").Screen;
        Assert.Contains("BackGround (x:0.00, y:0.00, width:910.00, height:512.00) MainMenuBackground", screen);
        Assert.Contains("SoundIcon (x:814.00, y:416.00, width:32.00, height:32.00) SoundOnIcon", screen);
        Assert.Contains("StartButton (x:174.00, y:249.50", screen);
        Assert.Contains("ScoreButton (x:398.00, y:249.50", screen);
        Assert.Contains("AboutButton (x:702.00, y:249.50", screen);
        Assert.Contains("ExitButton (x:542.00, y:79.50", screen);
    }

    [Fact]
    public void StartButtonStartsARun()
    {
        // Three seconds lets the menu finish sliding in, and the click at 240, 340 is the one
        // Game.Start uses to press Start.
        Game game = new Game().Do("wait 3", "click 240 340", "wait 1");
        string screen = game.Screen;
        Assert.DoesNotContain("StartButton", screen);
        Assert.DoesNotContain("MainMenuBackground", screen);
        // The prompt sits at 455, 256, the middle of the 910 by 512 screen; the fish waits at
        // height 10.5 with no rotation.
        Assert.Contains("GUIText NotificationText (455.00, 256.00) \"Click or Space to swim\"", screen);
        Assert.Contains("Object Fish (0.00, 10.50, 0.00) (0.00, 0.00, 0.00, 1.00)", screen);
        Assert.Contains("HUDScore (810.00, 462.00) \"0\"", screen);
        // 2.5 seconds after the click the prompt is gone and the fish has dropped below 10, which
        // is why Game.Start waits that long.
        screen = game.Do("wait 1.5").Screen;
        Assert.DoesNotContain("NotificationText", screen);
        Assert.True(game.Fish.position.y < 10);
    }

    [Fact]
    public void ClickOrSpaceLiftsTheFish()
    {
        Game game = new Game().Start();
        float y = game.Fish.position.y;
        // Space is tried first and a click second, each measured against the height just before
        // it; the bubble sound is printed at full volume.
        game.Do("key Space", "wait 0.1");
        Assert.True(game.Fish.position.y > y);
        Assert.Contains("PlayOneShot bubble volume 1.00", game.Printed);
        game.Do("wait 1");
        y = game.Fish.position.y;
        game.Do("click 450 100", "wait 0.1");
        Assert.True(game.Fish.position.y > y);
    }

    [Fact]
    public void SeabedBlocksGoBackToThePoolAndNewOnesComeBehind()
    {
        Game game = new Game().Do("wait 0.02");
        GameObject front = game.World[0];
        // The plant and coral are taken before the blocks move, so each can be checked after its
        // block has left the front.
        GameObject plant = front.transform.Cast<Transform>().First(t => t.name == "Plant(Clone)").gameObject;
        GameObject coral = front.transform.Cast<Transform>().First(t => t.name == "Coral(Clone)").gameObject;
        GameObject middle = game.World[1];
        // After 7.1 seconds the list has shifted by one; the old front block and its plant are
        // only deactivated and kept for reuse, while its coral is destroyed, so its bool test
        // turns false.
        game.Do("wait 7.1");
        Assert.Same(middle, game.World[0]);
        Assert.True(front && !front.activeSelf);
        Assert.True(plant && !plant.activeSelf);
        Assert.False(coral);
        GameObject back = game.World[2];
        // The new back block sits 100 below the middle one on x, within 0.5, and carries an active
        // coral and peak of its own.
        Assert.Equal(game.World[1].transform.position.x - 100, back.transform.position.x, 0.5f);
        Assert.Contains(back.transform.Cast<Transform>(), t => t.name == "Coral(Clone)" && t.gameObject.activeSelf);
        Assert.Contains(back.transform.Cast<Transform>(), t => t.gameObject.tag == "Peak" && t.gameObject.activeSelf);
    }

    [Fact]
    public void EnemiesCrossAndAreRemoved()
    {
        Game game = new Game().Do("wait 0.02");
        GameObject enemy = GameObject.Find("Enemy(Clone)");
        float start = enemy.transform.position.x;
        // An enemy starts about 40 from the middle on x, on either side, so only the absolute
        // value is checked.
        Assert.Equal(40, Mathf.Abs(start), 1f);
        float x = start;
        // At most 6000 frames of 0.02 seconds, two minutes, are run; x keeps the last position
        // seen while the enemy still existed, which must lie past 49 on the side opposite its
        // start.
        for (int i = 0; i < 6000 && enemy; i++)
        {
            x = enemy.transform.position.x;
            game.Do("wait 0.02");
        }
        Assert.False(enemy);
        Assert.True(Mathf.Abs(x) > 49 && x * start < 0);
    }

    [Fact]
    public void PassingAGapScoresAndSpeedsTheWorldUp()
    {
        // One passed gap gives a score of 1 and raises the world speed from 10, the speed of a new
        // run, to 10.1.
        Game game = new Game().Start().SwimThroughGap();
        Assert.Contains("GUIText HUDScore (810.00, 462.00) \"1\"", game.Screen);
        Assert.Equal(10.1f, game.Speed, 3);
    }

    [Fact]
    public void HittingAPeakEndsTheRun()
    {
        Game game = new Game().Start().Until("PlayOneShot hit");
        // The printed text ends with a newline, so [^2] is the last line; PlayOneShot dead is
        // exactly 16 characters, so the death sound follows the hit within 0.2 seconds.
        Assert.Equal("PlayOneShot dead", game.Do("wait 0.2").Printed.Split('\n')[^2].Substring(0, 16));
        // The score window is still hidden 1.9 seconds after the hit and shows by 2.1, with score
        // and best both 0 because no gap was passed.
        Assert.DoesNotContain("ScoreBackgroundWindow", game.Do("wait 1.7").Screen);
        string screen = game.Do("wait 0.2").Screen;
        Assert.Contains("ScoreBackgroundWindow", screen);
        Assert.Contains("GUIText ScoreScoreText (455.00, 320.00) \"0\"", screen);
        Assert.Contains("GUIText ScoreHighscoreScoreText (455.00, 220.00) \"0\"", screen);
        // Fifteen seconds after death the world has stopped and the fish has risen to about 21; a
        // rotation whose x part is 1 or -1 is half a turn about x, so the fish floats upside down
        // with its dead flag set.
        game.Do("wait 15");
        Assert.Equal(0, game.Speed);
        Assert.Equal(21, game.Fish.position.y, 1.01f);
        Assert.Equal(1, Mathf.Abs(game.Fish.rotation.x), 0.01f);
        Assert.True(game.Fish.GetComponentInChildren<Animator>().GetBool(Animator.StringToHash("bDead")));
    }

    [Fact]
    public void ContinueAfterADeathStartsANewRun()
    {
        // One gap passed, then death, then 2.1 seconds, so the score window is up before the click
        // at 770, 400 presses its continue button.
        Game game = new Game().Start().SwimThroughGap().Until("PlayOneShot dead").Do("wait 2.1");
        string screen = game.Do("click 770 400", "wait 0.1").Screen;
        Assert.DoesNotContain("ScoreBackgroundWindow", screen);
        // Continuing clears the gaps off the screen, shows the prompt again, and returns speed,
        // score, the fish's height, rotation and dead flag to the values of a first run.
        Assert.DoesNotContain("Gap", screen);
        Assert.Contains("Click or Space to swim", screen);
        Assert.Contains("HUDScore (810.00, 462.00) \"0\"", screen);
        Assert.Equal(10, game.Speed);
        Assert.Equal(10.5f, game.Fish.position.y, 0.01f);
        Assert.Equal(Quaternion.identity, game.Fish.rotation);
        Assert.False(game.Fish.GetComponentInChildren<Animator>().GetBool(Animator.StringToHash("bDead")));
        // By then the best score of 1 is stored in the preferences file as a Highscore=1 line.
        Assert.Contains("Highscore=1", File.ReadAllText("PlayerPrefs.txt"));
    }

    [Fact]
    public void BestScoreLastsToTheNextLaunch()
    {
        // The first launch scores 1 and dies; the second keeps the file, and its click at 470, 340
        // opens the score window, which shows the saved best but no score of a run.
        new Game().Start().SwimThroughGap().Until("PlayOneShot dead").Do("wait 2.1");
        Game game = new Game(keepBest: true).Do("wait 3", "click 470 340");
        string screen = game.Screen;
        Assert.Contains("GUIText ScoreHighscoreScoreText (455.00, 220.00) \"1\"", screen);
        Assert.DoesNotContain("ScoreScoreText", screen);
        // A click where the start button lies does nothing while the score window is open; the
        // window's continue button returns to the main menu, which slides back in.
        game.Do("click 240 340", "wait 1");
        Assert.Equal(VW_Consts.MenuStates.ScoreMenu, game.Menu.MenuState);
        screen = game.Do("click 770 400", "wait 3").Screen;
        Assert.DoesNotContain("ScoreBackgroundWindow", screen);
        Assert.Contains("StartButton (x:174.00", screen);
        Assert.Equal(VW_Consts.MenuStates.Main, game.Menu.MenuState);
    }

    [Fact]
    public void CreditsShowAndGoBackToTheMainMenu()
    {
        // The click at 770, 340 opens the credits; continue at 770, 400 closes them, and the about
        // button is back after three seconds.
        Game game = new Game().Do("wait 3", "click 770 340");
        string screen = game.Screen;
        Assert.Contains("CreditsBackgroundWindow", screen);
        Assert.Contains("CreditsContinueButton (x:660.00, y:292.00", screen);
        screen = game.Do("click 770 400", "wait 3").Screen;
        Assert.DoesNotContain("Credits", screen);
        Assert.Contains("AboutButton (x:702.00", screen);
        Assert.Equal(VW_Consts.MenuStates.Main, game.Menu.MenuState);
    }

    [Fact]
    public void SoundIconTurnsSoundOffAndOn()
    {
        // Sound is turned off at 1 second; over the next 30 seconds a second track still starts,
        // but with the listener off and the music at volume 0, and Space during a run plays no
        // sound.
        Game game = new Game().Do("wait 1", "click 830 430", "wait 30");
        AudioSource music = Camera.main.GetComponent<AudioSource>();
        Assert.Equal(2, game.Printed.Split('\n').Count(l => l.StartsWith("Play music")));
        Assert.Contains("SoundIcon (x:814.00, y:416.00, width:32.00, height:32.00) SoundOffIcon", game.Screen);
        Assert.False(Camera.main.GetComponent<AudioListener>().enabled);
        Assert.Equal(0, music.volume);
        game.Do("click 240 340", "wait 2.5", "key Space");
        Assert.DoesNotContain("PlayOneShot", game.Printed);
        // Turning sound back on restores the listener and a music volume of 0.5, and the next
        // Space prints the bubble sound again.
        game.Do("click 830 430");
        Assert.Contains("SoundIcon (x:814.00, y:416.00, width:32.00, height:32.00) SoundOnIcon", game.Screen);
        Assert.True(Camera.main.GetComponent<AudioListener>().enabled);
        Assert.Equal(0.5f, music.volume);
        game.Do("key Space");
        Assert.Contains("PlayOneShot bubble volume 1.00", game.Printed);
    }

    [Fact]
    public void MusicFadesInAndAnotherTrackFollows()
    {
        Game game = new Game().Do("wait 1");
        AudioSource music = Camera.main.GetComponent<AudioSource>();
        // After 1 second one track plays at about 0.1; by 6 seconds it has reached at least 0.5,
        // and by 31 seconds a second track has begun.
        Assert.Single(game.Printed.Split('\n'), l => l.StartsWith("Play music"));
        Assert.Equal(0.1f, music.volume, 0.01f);
        game.Do("wait 5");
        Assert.True(music.volume >= 0.5f);
        game.Do("wait 25");
        Assert.Equal(2, game.Printed.Split('\n').Count(l => l.StartsWith("Play music")));
    }

    [Fact]
    public void EscapePausesTheWebPlayer()
    {
        // On the web player, Escape in the main menu brings up no pause window.
        Game game = new Game(web: true).Do("wait 3", "key Escape");
        Assert.DoesNotContain("Pause", game.Screen);
        // Escape during a run sets the time scale to 0, so each frame advances game time by 0.02 ×
        // 0 = 0; a second of frames moves neither the world nor the fish, and the game does not
        // quit.
        game.Start().Do("key Escape");
        float x = game.World[1].transform.position.x;
        float y = game.Fish.position.y;
        string screen = game.Do("wait 1").Screen;
        Assert.False(EngineHost.quit);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(x, game.World[1].transform.position.x);
        Assert.Equal(y, game.Fish.position.y);
        Assert.Contains("PauseBackgroundWindow", screen);
        Assert.Contains("PauseContinueButton", screen);
        // The pause window's continue button at 400, 300 sets the scale back to 1, the world moves
        // again, and Space still lifts the fish.
        game.Do("click 400 300", "wait 0.5");
        Assert.DoesNotContain("Pause", game.Screen);
        Assert.Equal(1, Time.timeScale);
        Assert.NotEqual(x, game.World[1].transform.position.x);
        y = game.Fish.position.y;
        game.Do("key Space", "wait 0.1");
        Assert.True(game.Fish.position.y > y);
        // The pause window's button at 700, 300 leaves the run for the main menu.
        screen = game.Do("key Escape", "click 700 300", "wait 3").Screen;
        Assert.DoesNotContain("Pause", screen);
        Assert.Contains("StartButton (x:174.00", screen);
        Assert.Equal(VW_Consts.MenuStates.Main, game.Menu.MenuState);
    }

    [Fact]
    public void ExitButtonQuits()
    {
        // The click at 610, 150 presses the exit button, and the host records that the game quit.
        Game game = new Game().Do("wait 3", "click 610 150");
        Assert.True(EngineHost.quit);
    }

    [Fact]
    public void FpsCounterShowsTheFrameRateAtTheTopLeft()
    {
        // The frame rate text, also named HUDScore, is empty at 0.4 seconds and reads 50.00 by
        // 0.6, since 0.02-second frames give 1 / 0.02 = 50.
        Game game = new Game().Do("wait 0.4");
        Assert.Contains("GUIText HUDScore (100.00, 412.00) \"\"", game.Screen);
        Assert.Contains("GUIText HUDScore (100.00, 412.00) \"50.00\"", game.Do("wait 0.2").Screen);
    }

    [Fact]
    public void KongregateStatsAreSubmittedOnceThePageAnswers()
    {
        // On the web player the game asks the page to load its API within 3 seconds; opening and
        // closing the score window submits nothing until the page's answer is fed in, after which
        // opening the window again sends a high score of 0.
        Game game = new Game(web: true).Do("wait 3");
        Assert.Contains("page: ExternalEval if(typeof(kongregateUnitySupport) != 'undefined'){ kongregateUnitySupport.initAPI('MyUnityObject', 'OnKongregateAPILoaded');};", game.Printed);
        game.Do("click 470 340", "click 770 400", "wait 3");
        Assert.DoesNotContain("stats.submit", game.Printed);
        game.Do("kongregate 42|Ann|token", "click 470 340");
        Assert.Contains("page: ExternalCall kongregate.stats.submit(high_score, 0)", game.Printed);
    }
}
