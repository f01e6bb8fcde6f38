/*
 * Shared names used across the game: state enums, scene tags, notification and sound cue names, an
 * animator parameter, save keys and prompt texts.
 */
using UnityEngine;

public class VW_Consts
{
    /// <summary>
    /// States of the fish controller: a game reset goes through Restoring and StartingUp to
    /// Swimming, a peak touch while Swimming sets Dead, and an end of pause sets None.
    /// </summary>
    public enum ControllerState
    {
        None,
        Dead,
        Restoring,
        StartingUp,
        Swimming
    }

    public enum MenuStates
    {
      None,
      Main,
      Pause,
      Credits,
      ScoreInGame,
      ScoreMenu
    }

    
    public const string tag_TempChild = "TempChild";
    public const string tag_Peak = "Peak";

    public const string k_highskore = "high_score";

    /// <summary>
    /// Notification names; the fish controller observes some of them and has a public handler
    /// method spelled exactly like each one it observes.
    /// </summary>
    public const string on_peak_pass = "on_peak_pass";
    public const string on_peak_touch = "on_peak_touch";
    public const string on_game_dead = "on_game_dead";
    public const string on_game_reset = "on_game_reset";
    public const string on_game_pause = "on_game_pause";
    public const string on_game_end_pause = "on_game_end_pause";
    public const string on_game_startup = "on_game_startup";

    public const string on_screen_click = "on_screen_click";

    public const string on_start_click = "on_start_click";
    public const string on_score_click = "on_score_click";
    public const string on_about_click = "on_about_click";
    public const string on_exit_click = "on_exit_click";
    public const string on_sound_on_click = "on_sound_on_click";
    public const string on_sound_off_click = "on_sound_off_click";
    public const string on_pause_continue_click = "on_pause_continue_click";
    public const string on_pause_exit_click = "on_pause_exit_click";
    public const string on_score_continue_click = "on_score_continue_click";
    public const string on_credits_continue_click = "on_credits_continue_click";
    
    // Sound messages
    public const string sfx_bubble = "sfx_bubble";
    /// <summary>
    /// Sound cue names, also posted as notifications; the fish controller posts bubble on each
    /// push, and hit then dead when it dies.
    /// </summary>
    public const string sfx_hit = "sfx_hit";
    public const string sfx_dead = "sfx_dead";

    
    /// <summary>
    /// Animator bool parameter, hashed once by the fish controller, set true on death and false on
    /// restore.
    /// </summary>
    public const string ac_dead_b = "bDead";

    public const string sv_highscore = "Highscore";


    /// <summary>
    /// Start-up prompt, one text for touch devices and one for mouse or keyboard.
    /// </summary>
    public const string ui_startingup_notification_mobile = "Tap to swim";
    public const string ui_startingup_notification_pc = "Click or Space to swim";
}
